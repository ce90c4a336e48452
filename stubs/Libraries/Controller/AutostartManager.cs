// Stand-in for AutostartManager of namespace Controller in the main application CheckDrive, which
// this project does not hold: it keeps the program in the current user's Run key. Under Mono the
// registry is a per-user folder (~/.mono/registry), so these are the real calls.
using Microsoft.Win32;

namespace Controller
{
    public class AutostartManager
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private readonly string name;
        private readonly string path;

        public AutostartManager(string name, string path)
        {
            this.name = name;
            this.path = path;
        }

        public bool AutostartEnabled
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
                {
                    return key != null && key.GetValue(name) != null;
                }
            }
        }

        /// <summary>
        /// On adds the program's value to the Run key, off removes it.
        /// </summary>
        public void SyncAutostart(bool on)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                if (on)
                {
                    key.SetValue(name, "\"" + path + "\"");
                }
                else
                {
                    key.DeleteValue(name, false);
                }
            }
        }
    }
}
