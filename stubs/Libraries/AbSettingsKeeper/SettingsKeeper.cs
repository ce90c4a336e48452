// Stand-in for the outside library AbSettingsKeeper, which no registry serves. Each store of an
// application is a plain XML file in that application's folder under the user's application-data
// folder: Settings.xml for ManagerType.XML, SettingsDb.xml for ManagerType.Db. A keeper reads its
// file when it is made, and SetEntry saves at once, so a new keeper sees what another process wrote.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AbSettingsKeeper.Managers;

namespace AbSettingsKeeper.Managers
{
    public enum ManagerType
    {
        XML,
        Db
    }
}

namespace AbSettingsKeeper
{
    public class SettingEntry
    {
        public string Value { get; set; }

        /// <summary>
        /// The value read as a date (such as 2026-12-01 10:00:00), or null when it is not one.
        /// </summary>
        public DateTime? DateValue
        {
            get
            {
                DateTime date;
                if (DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return date;
                }
                return null;
            }
        }
    }

    public class SettingsKeeper
    {
        private readonly string file;
        private readonly XDocument document;

        /// <param name="application">Name of the application folder that holds the store.</param>
        /// <param name="create">Creates the folder when it is missing.</param>
        public SettingsKeeper(ManagerType type, string application, bool create)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), application);
            file = Path.Combine(folder, type == ManagerType.XML ? "Settings.xml" : "SettingsDb.xml");
            if (create)
            {
                Directory.CreateDirectory(folder);
            }
            document = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("Settings"));
        }

        /// <summary>
        /// The path of the settings file. The flag is taken as the callers give it and changes nothing.
        /// </summary>
        public string GetSettingLocation(bool flag)
        {
            return file;
        }

        public SettingEntry GetEntry(string key)
        {
            XElement element = Find(key);
            return element == null ? null : new SettingEntry { Value = (string)element.Attribute("Value") };
        }

        /// <summary>
        /// "1" and "0" (as SetEntry stores them) or true and false; the default for a missing key
        /// or a value that does not parse.
        /// </summary>
        public bool GetValue(string key, bool defaultValue)
        {
            SettingEntry entry = GetEntry(key);
            bool value;
            if (entry == null)
            {
                return defaultValue;
            }
            if (entry.Value == "1" || entry.Value == "0")
            {
                return entry.Value == "1";
            }
            return bool.TryParse(entry.Value, out value) ? value : defaultValue;
        }

        public int GetValue(string key, int defaultValue)
        {
            SettingEntry entry = GetEntry(key);
            int value;
            if (entry != null && int.TryParse(entry.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public void SetEntry(string key, string value)
        {
            XElement element = Find(key);
            if (element == null)
            {
                element = new XElement("Entry", new XAttribute("Key", key));
                document.Root.Add(element);
            }
            element.SetAttributeValue("Value", value);
            document.Save(file);
        }

        public void SetEntry(string key, bool value)
        {
            SetEntry(key, value ? "1" : "0");
        }

        public void SetEntry(string key, int value)
        {
            SetEntry(key, value.ToString(CultureInfo.InvariantCulture));
        }

        private XElement Find(string key)
        {
            return document.Root.Elements("Entry").FirstOrDefault(e => (string)e.Attribute("Key") == key);
        }
    }
}
