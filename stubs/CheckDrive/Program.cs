// Stand-in for the main application CheckDrive, a whole program that is not rebuilt here. It does
// only what the guard relies on when CheckDrive starts: it stores LastStartDate (now) in the Db
// settings store of "DriveCheck", sends "Started" to the guard, and exits.
using System;
using System.Globalization;
using AbMessages;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;

namespace CheckDrive
{
    static class Program
    {
        static void Main()
        {
            SettingsKeeper settingsKeeper = new SettingsKeeper(ManagerType.Db, "DriveCheck", true);
            settingsKeeper.SetEntry("LastStartDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            try
            {
                MessageSender.SendMessage("CheckDriveBackgroundGuard", "Started");
            }
            catch (Exception)
            {
                Console.Error.WriteLine("The guard is not running.");
            }
        }
    }
}
