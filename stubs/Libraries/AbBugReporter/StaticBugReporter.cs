// Stand-in for the outside libraries AbBugReporter and AbCommons, which no registry serves. The real
// reporter sends a report to its maker's server, which can't be had here: this one writes each report
// as a file BugReport-<time>.txt into the folder of the settings file.
using System;
using System.Globalization;
using System.IO;
using AbCommons.Enums;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbCommons.Enums
{
    public enum LicenseTypeEnum
    {
        ABPRO
    }
}

namespace AbBugReporter
{
    public static class StaticBugReporter
    {
        private static string program;
        private static float version;
        private static LicenseTypeEnum license;
        private static string folder;

        public static void InitBugReportManager(string programName, float programVersion, LicenseTypeEnum licenseType, LanguageInfo language, SettingsKeeper settingsKeeper)
        {
            program = programName;
            version = programVersion;
            license = licenseType;
            folder = Path.GetDirectoryName(settingsKeeper.GetSettingLocation(false));
        }

        public static void ReportBug(Exception exception)
        {
            DateTime now = DateTime.Now;
            string file = Path.Combine(folder, "BugReport-" + now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + ".txt");
            File.WriteAllText(file, "Program: " + program + " " + version.ToString(CultureInfo.InvariantCulture) + Environment.NewLine
                + "License: " + license + Environment.NewLine
                + "Time: " + now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + Environment.NewLine
                + exception);
        }
    }
}
