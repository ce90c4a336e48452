using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AbMessages;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using CheckDriveBackgroundGuard;
using Xunit;

namespace CheckDriveBackgroundGuard.Tests
{
    /// <summary>
    /// A settings folder and a readings file of a test's own (the environment points the guard at
    /// them), a listener in CheckDrive's place, and ways into the guard: a PopupForm built as
    /// Program builds it, or the whole program run in an AppDomain of its own.
    /// </summary>
    public sealed class Sandbox : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public static readonly string Bin = Path.GetDirectoryName(typeof(Sandbox).Assembly.Location);
        public readonly string Root = Path.Combine(Path.GetTempPath(), "guard-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Received = new List<string>();
        AppDomain domain;
        Thread program;

        public Sandbox()
        {
            Directory.CreateDirectory(Path.Combine(Root, "DriveCheck"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            Environment.SetEnvironmentVariable("CHECKDRIVE_SMART_READINGS", Path.Combine(Root, "readings.xml"));
            new MessageReceiver("CheckDrive").StartListening(m => { lock (Received) Received.Add(m); });
        }

        public string File(string name) { return Path.Combine(Root, "DriveCheck", name); }

        public SettingsKeeper Db { get { return new SettingsKeeper(ManagerType.Db, "DriveCheck", true); } }

        public SettingsKeeper Xml { get { return new SettingsKeeper(ManagerType.XML, "DriveCheck", true); } }

        public static string A(int id, int value, long raw = 0, int threshold = 10)
        {
            return "<Attribute Id='" + id + "' Value='" + value + "' Threshold='" + threshold + "' Raw='" + raw + "'/>";
        }

        public static string Drive(string name, string attributes, params int[] types)
        {
            return "<Drive Name='" + name + "'>" + attributes + string.Concat(types.Select(t => "<LogicalDisk DriveType='" + t + "'/>")) + "</Drive>";
        }

        public void Readings(params string[] drives)
        {
            System.IO.File.WriteAllText(Path.Combine(Root, "readings.xml"), "<Readings>" + string.Concat(drives) + "</Readings>");
        }

        public bool Has(string message)
        {
            lock (Received) return Received.Contains(message);
        }

        public bool Got(string message)
        {
            return Wait(() => Has(message));
        }

        /// <summary>
        /// A PopupForm as Program makes it, loaded and checked once.
        /// </summary>
        public PopupForm Form()
        {
            AbFlexTrans.AbFlexTrans flexTrans = new AbFlexTrans.AbFlexTrans();
            PopupForm form = new PopupForm(Xml, flexTrans.GetStandardLanguage(), flexTrans, new Controller.AutostartManager("CheckDriveBackgroundGuard", "guard.exe"));
            form.Show();
            return form;
        }

        public static object Call(object target, string method, params object[] args)
        {
            return (target as Type ?? target.GetType()).GetMethod(method, Any).Invoke(target is Type ? null : target, args);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        public static void Click(object form, string link)
        {
            LinkLabel label = Get<LinkLabel>(form, link);
            Call(label, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(label.Links[0]));
        }

        public const string Red = "ffdc0000", Yellow = "fff0c800", Green = "ff00aa00";

        /// <summary>
        /// The colour of the tray icon: Red, Yellow or Green.
        /// </summary>
        public static string Tray(PopupForm form)
        {
            return Get<NotifyIcon>(form, "notifyIcon1").Icon.ToBitmap().GetPixel(8, 8).Name;
        }

        public static ToolStripMenuItem Item(PopupForm form, string name)
        {
            return Get<ToolStripMenuItem>(form, name);
        }

        public static Form Shown(PopupForm form)
        {
            return Get<Form>(form, "shown");
        }

        /// <summary>
        /// Answers the next modal window (a CloseRequest or a MessageBox) as soon as it is open:
        /// the answer gets it and closes it.
        /// </summary>
        public static void Answer(Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (modal != null)
                {
                    timer.Stop();
                    answer(modal);
                }
            };
            timer.Start();
        }

        public static bool Wait(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>
        /// Runs CheckDriveBackgroundGuard.exe from the folder given as its program would run, in an
        /// AppDomain of its own, and waits until its tray form has checked once (or Main has returned).
        /// </summary>
        public void Run(string folder, params string[] args)
        {
            Dispose();
            lock (Received) Received.Clear();
            domain = AppDomain.CreateDomain("guard", null, new AppDomainSetup { ApplicationBase = folder });
            program = new Thread(() => domain.ExecuteAssembly(Path.Combine(folder, "CheckDriveBackgroundGuard.exe"), args));
            program.Start();
            // PopupForm_Load's check has run when the tray icon shows a state.
            Assert.True(Wait(() => Ended(0) || new[] { Red, Yellow, Green }.Contains(Do(Tray))));
        }

        /// <summary>
        /// Runs the action on the UI thread of the running guard, with its PopupForm, and returns
        /// what the action returns as text (null while the form is not there yet).
        /// </summary>
        public string Do(Func<PopupForm, object> action)
        {
            domain.SetData("action", action);
            domain.DoCallBack(() =>
            {
                PopupForm form = Application.OpenForms.OfType<PopupForm>().FirstOrDefault();
                Func<PopupForm, object> act = (Func<PopupForm, object>)AppDomain.CurrentDomain.GetData("action");
                AppDomain.CurrentDomain.SetData("result", form == null ? null : Convert.ToString(form.Invoke(new Func<object>(() => act(form)))));
            });
            return (string)domain.GetData("result");
        }

        public bool Ended(int milliseconds)
        {
            return program.Join(milliseconds);
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            if (program != null)
            {
                if (!Ended(0))
                {
                    MessageSender.SendMessage("CheckDriveBackgroundGuard", "Stop");
                }
                Ended(10000);
                AppDomain.Unload(domain);
                program = null;
            }
        }
    }
}
