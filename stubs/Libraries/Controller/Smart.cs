// Stand-in for the SMART device: Controller.Smart of the main application CheckDrive reads the disks
// and their SMART data from the hardware, which these machines lack. This one reads them, at every
// call, from a readings file that a tester writes: the path in the environment variable
// CHECKDRIVE_SMART_READINGS, else SmartReadings.xml in the folder DriveCheck under the user's
// application-data folder. No file means no disks. Its form:
//   <Readings>
//     <Drive Name="WDC WD10EZEX WD-WCC6Y0123456">
//       <Attribute Id="5" Value="100" Threshold="36" Raw="0" />
//       <LogicalDisk DriveType="3" />
//     </Drive>
//   </Readings>
// The logical disks inside one Drive element share that drive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Controller
{
    public static class Smart
    {
        private static string ReadingsFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("CHECKDRIVE_SMART_READINGS");
                return string.IsNullOrEmpty(file)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DriveCheck", "SmartReadings.xml")
                    : file;
            }
        }

        /// <param name="flag">Taken as the callers give it; it changes nothing here.</param>
        public static List<LogicalDisk> getLogicalDisks(bool flag)
        {
            List<LogicalDisk> disks = new List<LogicalDisk>();
            if (!File.Exists(ReadingsFile))
            {
                return disks;
            }

            foreach (XElement d in XDocument.Load(ReadingsFile).Root.Elements("Drive"))
            {
                Drive drive = new Drive { Name = (string)d.Attribute("Name") };
                foreach (XElement a in d.Elements("Attribute"))
                {
                    drive.SmartAttributes.Add(new SmartAttribute
                    {
                        Id = byte.Parse((string)a.Attribute("Id"), CultureInfo.InvariantCulture),
                        Value = (int?)a.Attribute("Value") ?? 0,
                        Threshold = (int?)a.Attribute("Threshold") ?? 0,
                        RawValue1 = (long?)a.Attribute("Raw") ?? 0
                    });
                }
                foreach (XElement l in d.Elements("LogicalDisk"))
                {
                    disks.Add(new LogicalDisk { Drive = drive, DriveType = (int?)l.Attribute("DriveType") ?? 3 });
                }
            }
            return disks;
        }
    }
}
