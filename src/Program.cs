/*
 * Starts a single-instance Windows Forms program that loads XML settings, picks a display
 * language, sets up bug reporting and then shows a popup form. A named mutex gates startup, so a
 * second launch returns at once. The first argument "-a" turns autostart on and continues, while
 * "-u" turns it off and exits without showing the form. Exceptions from the UI thread, the app
 * domain or the startup block all go to one routine that reports the bug, toggles a "Changed"
 * setting and exits.
 */
using System;
using System.Windows.Forms;
using AbFlexTrans;
using AbSettingsKeeper;
using AbBugReporter;
using AbCommons.Enums;
using System.Threading;
using Controller;

namespace CheckDriveBackgroundGuard
{
    static class Program
    {
        /// <summary>
        /// Shared by Main and changed(); it is assigned before the exception handlers are
        /// registered, so changed() can use it when a handler runs.
        /// </summary>
        private static SettingsKeeper MySettingKeeper;

        private static AbFlexTrans.AbFlexTrans FlexTrans;
        public static AbFlexTrans.LanguageInfo Language;

        private static AutostartManager autostartManager;

        private static string programName = "CheckDriveBackgroundGuard";
        private static float version = 1.1f;

        [STAThread]
        static void Main(string[] args)
        {
            Boolean isNewInstance;
            // The mutex is requested as owned, and isNewInstance comes back false when another
            // process already holds the name; the using block keeps it alive for the whole run.
            using (Mutex programInstance = new Mutex(true, "Obrotia.CheckDriveBackgroundGuard", out isNewInstance))
            {
                if (!isNewInstance)
                {
                    programInstance.Close();
                    return;
                }

                MySettingKeeper = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.XML, "DriveCheck", true);

                Boolean fixedLanguageEnabled = MySettingKeeper.GetValue("languageFixed", false);
                // On the first run the flag defaults to false, so stored culture values are
                // blanked and the language is chosen afresh; storing the flag stops this from
                // happening on later runs.
                if (!fixedLanguageEnabled)
                {
                    MySettingKeeper.SetEntry("abcore.abflextrans.culture", "");
                    MySettingKeeper.SetEntry("abcore.abflextrans.subculture", "");
                    MySettingKeeper.SetEntry("languageFixed", true);
                }

                FlexTrans = new AbFlexTrans.AbFlexTrans();

                // The saved language comes first, then an automatic guess, then the standard
                // language.
                Language = FlexTrans.GetLanguage(MySettingKeeper) ?? FlexTrans.GetBestLanguageAutoGuess() ?? FlexTrans.GetStandardLanguage();

                AbBugReporter.StaticBugReporter.InitBugReportManager(programName, version,
                LicenseTypeEnum.ABPRO, Language, MySettingKeeper);

                Application.ThreadException += new ThreadExceptionEventHandler(UIThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledException);

                try
                {
                    autostartManager = new AutostartManager("CheckDriveBackgroundGuard", Application.ExecutablePath);

                    // Only args[0] is checked; any other value falls through and the form starts
                    // normally.
                    if (args != null && args.Length > 0)
                    {
                        if (args[0].Equals("-a"))
                        {
                            autostartManager.SyncAutostart(true);
                        }
                        else if (args[0].Equals("-u"))
                        {
                            autostartManager.SyncAutostart(false);
                            return;
                        }
                    }

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new PopupForm(MySettingKeeper, Language, FlexTrans, autostartManager));
                }
                catch (Exception ex)
                {
                    BugreportManagerCall(ex);
                }
            }
        }

        private static void BugreportManagerCall(Exception ex)
        {
            StaticBugReporter.ReportBug(ex);
            changed();
            Application.Exit();
        }

        private static void changed()
        {
            // Flips the "Changed" entry: a stored "1" becomes false, and a missing entry or any
            // other value becomes true.
            SettingEntry se = MySettingKeeper.GetEntry("Changed");
            if (se != null)
            {
                String value = se.Value;
                if (value.Equals("1"))
                {
                    MySettingKeeper.SetEntry("Changed", false);
                    return;
                }

            }

            MySettingKeeper.SetEntry("Changed", true);

        }

        private static void UIThreadException(object sender, ThreadExceptionEventArgs t)
        {
            BugreportManagerCall(t.Exception);
        }

        private static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            BugreportManagerCall(ex);
        }
    }
}
