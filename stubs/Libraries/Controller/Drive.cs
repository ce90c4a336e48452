// Stand-in for the classes Drive, SmartAttribute and LogicalDisk of namespace Controller in the main
// application CheckDrive, which this project does not hold. They serialize with XmlSerializer (the
// guard stores them in Smart.xml).
using System;
using System.Collections.Generic;

namespace Controller
{
    public class SmartAttribute
    {
        public byte Id { get; set; }

        /// <summary>
        /// The normalized value: lower is worse.
        /// </summary>
        public int Value { get; set; }

        public int Threshold { get; set; }

        /// <summary>
        /// The raw count.
        /// </summary>
        public long RawValue1 { get; set; }
    }

    public class Drive
    {
        public Drive()
        {
            SmartAttributes = new List<SmartAttribute>();
        }

        /// <summary>
        /// The name of the physical drive (model and serial number): its identity.
        /// </summary>
        public string Name { get; set; }

        public List<SmartAttribute> SmartAttributes { get; set; }

        /// <summary>
        /// 0 for the same physical drive.
        /// </summary>
        public int CompareTo(Drive other)
        {
            return string.CompareOrdinal(Name, other == null ? null : other.Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class LogicalDisk
    {
        public Drive Drive { get; set; }

        /// <summary>
        /// As Windows counts them: 2 removable, 3 local fixed disk, 4 network, 5 optical.
        /// </summary>
        public int DriveType { get; set; }
    }
}
