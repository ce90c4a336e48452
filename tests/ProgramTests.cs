/*
 * Runs the built guard, CheckDriveBackgroundGuard.exe, from a Sandbox and checks its effects from
 * outside: the messages it sends, the files and settings it writes, the Run key, and whether the
 * process ends. Each test writes readings or settings before Run, because the guard reads them as
 * it starts, and uses Wait for effects that follow a click or message only after a delay.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using AbMessages;
using Controller;
using Xunit;
using static CheckDriveBackgroundGuard.Tests.Sandbox;

namespace CheckDriveBackgroundGuard.Tests
{
    /// <summary>
    /// The jobs of the whole program, CheckDriveBackgroundGuard.exe run as it starts.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void StartWritesTheBaselineOfTheFixedDisksAndShowsTheStateWithoutPopup()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Readings(Drive("D1", A(5, 100), 3, 3), Drive("D2", A(5, 100), 3), Drive("USB", A(5, 100), 2));
                s.Run(Bin);

                Assert.True(s.Got("Started"));
                Assert.Equal("1", s.Xml.GetEntry("languageFixed").Value);
                Assert.Equal("", s.Xml.GetEntry("abcore.abflextrans.culture").Value);
                using (FileStream file = File.OpenRead(s.File("Smart.xml")))
                {
                    DriveContainer baseline = (DriveContainer)new XmlSerializer(typeof(DriveContainer)).Deserialize(file);
                    // Only the fixed drives D1 and D2 enter the baseline, each once; USB, a
                    // removable disk, does not.
                    Assert.Equal(new[] { "D1", "D2" }, baseline.Drives.Select(d => d.Name));
                }
                // No CheckDrive run is recorded, so the tray is yellow, yet only the main form is
                // open: starting shows no popup.
                Assert.Equal(Yellow + " 1 Start CheckDrive", s.Do(f => Tray(f) + " " + Application.OpenForms.Count + " " + Item(f, "toolStripMainApplication").Text));
            }
        }

        [Fact]
        public void ArgumentsSwitchAutostartOnAndRunOrOffAndExit()
        {
            using (Sandbox s = new Sandbox())
            {
                AutostartManager autostart = new AutostartManager("CheckDriveBackgroundGuard", "");
                // -a switches autostart on, and the guard keeps running.
                s.Run(Bin, "-a");
                Assert.False(s.Ended(0));
                Assert.True(autostart.AutostartEnabled);

                // -u switches autostart off and ends the guard within ten seconds without
                // announcing Started.
                s.Run(Bin, "-u");
                Assert.True(s.Ended(10000));
                Assert.False(s.Has("Started"));
                Assert.False(autostart.AutostartEnabled);
            }
        }

        [Fact]
        public void StartCheckDriveRunsItFromTheGuardsFolderOrSaysWhereItIsMissing()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Run(Bin);
                s.Do(f => { Item(f, "toolStripMainApplication").PerformClick(); return null; });
                // Running CheckDrive stores LastStartDate, after which the tray turns green.
                Assert.True(Wait(() => File.Exists(s.File("SettingsDb.xml")) && File.ReadAllText(s.File("SettingsDb.xml")).Contains("LastStartDate")));
                Assert.True(Wait(() => s.Do(Tray) == Green));

                string folder = Path.Combine(s.Root, "bin");
                Directory.CreateDirectory(Path.Combine(folder, "Languages"));
                // A copy of the program folder and its Languages folder without CheckDrive.exe;
                // Substring drops Bin and its separator to keep each file's relative path.
                foreach (string file in Directory.GetFiles(Bin).Concat(Directory.GetFiles(Path.Combine(Bin, "Languages"))).Where(f => !f.EndsWith("CheckDrive.exe")))
                {
                    File.Copy(file, Path.Combine(folder, file.Substring(Bin.Length + 1)));
                }
                s.Run(folder);
                string box = s.Do(f =>
                {
                    string text = null;
                    // The message box is answered before the click that opens it: its text is read
                    // and the box closed, so the click can return.
                    Answer(m => { text = Get<string>(m, "msgbox_text"); m.Close(); });
                    Item(f, "toolStripMainApplication").PerformClick();
                    return text;
                });
                // The message names the path where CheckDrive.exe was looked for, inside the
                // guard's own folder.
                Assert.StartsWith("Path: " + Path.Combine(folder, "CheckDrive.exe"), box);
            }
        }

        [Fact]
        public void TheWarningsLinksCloseItSwitchItOffOrStartCheckDrive()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Run(Bin);
                // With no run recorded, the status shows the never-run warning, and its close link
                // hides it.
                Assert.Equal("CheckDrive has never been run. True", s.Do(f =>
                {
                    Item(f, "showStatusToolStripMenuItem").PerformClick();
                    string text = Get<Control>(Shown(f), "labelControlWarning").Text;
                    Click(Shown(f), "linkLabelClose");
                    return text + " " + (Shown(f) == null);
                }));
                // The NoRemember link switches the CheckDrive warning off in the store.
                s.Do(f => { Item(f, "showStatusToolStripMenuItem").PerformClick(); Click(Shown(f), "linkLabelNoRemember"); return null; });
                Assert.False(s.Db.GetValue("WarningsCheckDrive", true));

                // Starting CheckDrive from the warning turns the tray green once it has run.
                s.Do(f => { Item(f, "showStatusToolStripMenuItem").PerformClick(); Click(Shown(f), "linkLabelStartCheckDrive"); return null; });
                Assert.True(Wait(() => s.Do(Tray) == Green));
            }
        }

        [Fact]
        public void TheErrorsStartLinkStartsCheckDriveAndTakesTheReadingWithoutPopup()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Readings(Drive("D1", A(5, 100), 3));
                s.Run(Bin);
                s.Readings(Drive("D1", A(5, 90), 3));
                // The status opens an Error; its start link closes it without asking, takes the
                // worse reading into the baseline and starts CheckDrive.
                Assert.Equal("Error True", s.Do(f =>
                {
                    Item(f, "showStatusToolStripMenuItem").PerformClick();
                    string popup = Shown(f).GetType().Name;
                    Click(Shown(f), "linkLabelStartCheckDrive");
                    return popup + " " + (Shown(f) == null);
                }));
                Assert.Contains("<Value>90</Value>", File.ReadAllText(s.File("Smart.xml")));
                Assert.True(Wait(() => s.Do(Tray) == Green));
            }
        }

        [Fact]
        public void ExitEndsTheGuardAndSaysStopped()
        {
            using (Sandbox s = new Sandbox())
            {
                // The Exit menu ends the process within ten seconds and sends Stopped.
                s.Run(Bin);
                s.Do(f => { Item(f, "exitToolStripMenuItem").PerformClick(); return null; });
                Assert.True(s.Ended(10000));
                Assert.True(s.Got("Stopped"));
            }
        }

        [Fact]
        public void ReceivedMessagesCheckAgainReloadTheSettingsAndStop()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Run(Bin);
                // The date is written without the guard knowing; the Started message makes it
                // check again and turn green without opening a popup.
                s.Db.SetEntry("LastStartDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                MessageSender.SendMessage("CheckDriveBackgroundGuard", "Started");
                Assert.True(Wait(() => s.Do(Tray) == Green));
                Assert.Equal("1", s.Do(f => Application.OpenForms.Count));

                // The Settings message makes the guard reload its stored values, here the SMART
                // warning switch.
                s.Db.SetEntry("WarningSmartData", false);
                MessageSender.SendMessage("CheckDriveBackgroundGuard", "Settings");
                Assert.True(Wait(() => s.Do(f => Get<CheckBox>(f, "checkBoxWarningSmartData").Checked) == "False"));

                // The Stop message ends the process.
                MessageSender.SendMessage("CheckDriveBackgroundGuard", "Stop");
                Assert.True(s.Ended(10000));
            }
        }

        [Fact]
        public void AnUnhandledExceptionIsReportedTogglesChangedAndEndsTheGuard()
        {
            using (Sandbox s = new Sandbox())
            {
                // Changed is set to true before the run, so its reset to "0" after the crash can
                // be seen.
                s.Xml.SetEntry("Changed", true);
                s.Run(Bin);
                s.Do(f =>
                {
                    // A timer on the guard's UI thread throws, which reaches the guard as an
                    // unhandled exception.
                    Timer timer = new Timer { Interval = 10 };
                    timer.Tick += (o, e) => { throw new InvalidOperationException("boom"); };
                    timer.Start();
                    return null;
                });
                // The guard ends, writes a BugReport file holding the exception's message into the
                // sandbox folder, and stores Changed as "0".
                Assert.True(s.Ended(10000));
                Assert.Contains("boom", File.ReadAllText(Directory.GetFiles(s.File(""), "BugReport-*.txt").Single()));
                Assert.Equal("0", s.Xml.GetEntry("Changed").Value);
            }
        }
    }
}
