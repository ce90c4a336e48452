// Stand-in for the outside library AbFlexTrans (translations), which no registry serves. A language
// is a file of "key=text" lines in the folder Languages beside the program, named after its culture
// and subculture ("en.txt", or "de-AT.txt" for culture "de" and subculture "AT").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AbSettingsKeeper;

namespace AbFlexTrans
{
    public class LanguageInfo
    {
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        public LanguageInfo(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    entries[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
                }
            }
        }

        /// <summary>
        /// The text of a key; a key that the file lacks is shown as "[key]".
        /// </summary>
        public string GetEntry(string key)
        {
            string text;
            return entries.TryGetValue(key, out text) ? text : "[" + key + "]";
        }
    }

    public class AbFlexTrans
    {
        private readonly string folder = Path.Combine(Path.GetDirectoryName(typeof(AbFlexTrans).Assembly.Location), "Languages");

        /// <summary>
        /// The language stored in the keeper, or null when none is stored or no file has it.
        /// </summary>
        public LanguageInfo GetLanguage(SettingsKeeper settingsKeeper)
        {
            SettingEntry culture = settingsKeeper.GetEntry("abcore.abflextrans.culture");
            SettingEntry subculture = settingsKeeper.GetEntry("abcore.abflextrans.subculture");
            if (culture == null || string.IsNullOrEmpty(culture.Value))
            {
                return null;
            }
            return Load(culture.Value, subculture == null ? null : subculture.Value);
        }

        /// <summary>
        /// The language of the current UI culture, or null when there is none.
        /// </summary>
        public LanguageInfo GetBestLanguageAutoGuess()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            string region = culture.Name.Contains("-") ? culture.Name.Substring(culture.Name.IndexOf('-') + 1) : null;
            return Load(culture.TwoLetterISOLanguageName, region);
        }

        public LanguageInfo GetStandardLanguage()
        {
            return Load("en", null);
        }

        private LanguageInfo Load(string culture, string subculture)
        {
            foreach (string name in new[] { culture + "-" + subculture, culture })
            {
                string file = Path.Combine(folder, name + ".txt");
                if (File.Exists(file))
                {
                    return new LanguageInfo(file);
                }
            }
            return null;
        }
    }
}
