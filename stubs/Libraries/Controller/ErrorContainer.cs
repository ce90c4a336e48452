// Stand-in for the error log of the drives, ErrorContainer and DriveError of namespace Controller in
// the main application CheckDrive, which this project does not hold: one entry per drive and
// attribute id with its count, the time of its last error and whether the user has handled it, kept
// in an XML file that is read when the container is made and saved at each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Controller
{
    public class DriveError
    {
        public string Drive { get; set; }

        public string ValueId { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// When the error last occurred; once handled, when it was handled. The guard suppresses a
        /// handled ReadErrorRate error for 24 hours from this time.
        /// </summary>
        public DateTime? LastError { get; set; }

        public bool Handled { get; set; }
    }

    public class ErrorContainer
    {
        private readonly string file;
        private readonly List<DriveError> errors = new List<DriveError>();
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(List<DriveError>));

        public ErrorContainer(string file)
        {
            this.file = file;
            if (File.Exists(file))
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    errors = (List<DriveError>)serializer.Deserialize(stream);
                }
            }
        }

        public DriveError GetError(string drive, string valueId)
        {
            return errors.Find(e => e.Drive == drive && e.ValueId == valueId);
        }

        /// <summary>
        /// Counts one more occurrence and returns whether it was saved. The time of a handled entry
        /// stays at its handling, so occurrences inside the window do not move the window.
        /// </summary>
        public bool increaseError(string drive, string valueId)
        {
            DriveError error = Get(drive, valueId);
            error.Count++;
            if (!error.Handled)
            {
                error.LastError = DateTime.Now;
            }
            return Save();
        }

        public void Handled(string drive, string valueId)
        {
            DriveError error = Get(drive, valueId);
            error.Handled = true;
            error.LastError = DateTime.Now;
            Save();
        }

        private DriveError Get(string drive, string valueId)
        {
            DriveError error = GetError(drive, valueId);
            if (error == null)
            {
                error = new DriveError { Drive = drive, ValueId = valueId };
                errors.Add(error);
            }
            return error;
        }

        private bool Save()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(file))
                {
                    serializer.Serialize(writer, errors);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
