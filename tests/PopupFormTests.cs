/*
 * Drives a PopupForm, made as Program makes it, through its popups, its periodic check, its
 * settings panel and the rules they rest on. Each test owns a Sandbox whose readings and stores it
 * sets before or between actions. The form takes its baseline of SMART readings when it is made,
 * so tests that expect an error write healthy readings, make the form, then write worse ones.
 * Private handlers and methods such as timer1_Tick, checkSmartDrive and checkCheckDrive are called
 * by name, and results are checked on screen as well as in Smart.xml, Errors.xml and the settings
 * store.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AbFlexTrans;
using Controller;
using Xunit;
using static CheckDriveBackgroundGuard.Tests.Sandbox;

namespace CheckDriveBackgroundGuard.Tests
{
    /// <summary>
    /// The popups, the periodic check, the settings panel and the rules that they rest on, through a
    /// PopupForm made as Program makes it.
    /// </summary>
    public class PopupFormTests
    {
        /// <summary>
        /// Written in a form SettingEntry.DateValue parses with the invariant culture; as
        /// LastStartDate it marks CheckDrive as just run, so no age warning competes with what a
        /// test looks for.
        /// </summary>
        static readonly string Now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>
        /// Runs the handler of timer1 directly, so a periodic check happens at once instead of
        /// after the refresh interval.
        /// </summary>
        static void Tick(PopupForm form)
        {
            Call(form, "timer1_Tick", null, EventArgs.Empty);
        }

        /// <summary>
        /// The stored baseline as text; XmlSerializer writes each SmartAttribute property as an
        /// element, so a reading that was taken shows up as, for example,
        /// &lt;Value&gt;90&lt;/Value&gt;.
        /// </summary>
        static string Smart(Sandbox s)
        {
            return File.ReadAllText(s.File("Smart.xml"));
        }

        [Fact]
        public void ShowStatusOpensNoProblemsWarningOrErrorAndCountsTheError()
        {
            using (Sandbox s = new Sandbox())
            {
                // Attribute 5 at 100 on a fixed disk (type 3), which becomes the baseline once the
                // form is made.
                s.Readings(Drive("D1", A(5, 100), 3));
                s.Db.SetEntry("LastStartDate", Now);
                PopupForm form = s.Form();
                Item(form, "showStatusToolStripMenuItem").PerformClick();
                // With a recent run and unchanged readings, the status menu opens the all-clear
                // popup.
                Assert.IsType<NoProblems>(Shown(form));
                Click(Shown(form), "linkLabelClose");
                Assert.Null(Shown(form));

                // "unknown" does not parse as a date, so the form reports the last run as unknown
                // rather than as never.
                s.Db.SetEntry("LastStartDate", "unknown");
                Item(form, "showStatusToolStripMenuItem").PerformClick();
                Assert.Equal("The date of CheckDrive's last run is unknown.", Get<Control>(Assert.IsType<Warning>(Shown(form)), "labelControlWarning").Text);
                Click(Shown(form), "linkLabelClose");

                // The value falls from the baseline 100 to 90, a worse reading of attribute 5.
                s.Readings(Drive("D1", A(5, 90), 3));
                Item(form, "showStatusToolStripMenuItem").PerformClick();
                Assert.Equal(5, Assert.IsType<Error>(Shown(form)).ValueId);
                Assert.Equal(Red, Tray(form));
                // A fresh container reads Errors.xml, so this proves the count was saved and not
                // only held by the form.
                Assert.Equal(1, new ErrorContainer(s.File("Errors.xml")).GetError("D1", "5").Count);
                Assert.True(s.Got("Error"));
            }
        }

        [Fact]
        public void ThePeriodicCheckOpensOnlyTheSwitchedOnWarningsAndNeverTheAllClear()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Readings(Drive("D1", A(5, 100), 3));
                s.Db.SetEntry("LastStartDate", Now);
                PopupForm form = s.Form();
                // A tick with nothing wrong opens nothing: unlike the status menu, the check never
                // shows the all-clear.
                Tick(form);
                Assert.Null(Shown(form));

                // Forty days without a run is past the limit; with that warning switched off, the
                // tray still turns yellow but no popup opens.
                s.Db.SetEntry("LastStartDate", DateTime.Now.AddDays(-40).ToString("yyyy-MM-dd HH:mm:ss"));
                Get<CheckBox>(form, "checkBoxWarningCheckDrive").Checked = false;
                Tick(form);
                Assert.Null(Shown(form));
                Assert.Equal(Yellow, Tray(form));
                Get<CheckBox>(form, "checkBoxWarningCheckDrive").Checked = true;
                Tick(form);
                Assert.IsType<Warning>(Shown(form));
                Click(Shown(form), "linkLabelClose");

                s.Readings(Drive("D1", A(5, 90), 3));
                // With the SMART warning off, the tray turns red but the Error popup stays shut.
                Get<CheckBox>(form, "checkBoxWarningSmartData").Checked = false;
                Tick(form);
                Assert.Null(Shown(form));
                Assert.Equal(Red, Tray(form));
                Get<CheckBox>(form, "checkBoxWarningSmartData").Checked = true;
                Tick(form);
                Form error = Assert.IsType<Error>(Shown(form));
                // While an Error is open, a further tick keeps that same popup instead of opening
                // a second one.
                Tick(form);
                Assert.Same(error, Shown(form));
            }
        }

        [Fact]
        public void IgnoringAnErrorTakesTheReadingMarksItHandledAndChecksAgainWithAPopup()
        {
            using (Sandbox s = new Sandbox())
            {
                // Two drives with different attributes, so that after the first error is dealt
                // with, a second one remains to be found.
                s.Readings(Drive("D1", A(5, 100), 3), Drive("D2", A(198, 100), 3));
                PopupForm form = s.Form();
                s.Readings(Drive("D1", A(5, 90), 3), Drive("D2", A(198, 90), 3));
                Item(form, "showStatusToolStripMenuItem").PerformClick();

                // Closing the Error popup asks what to do with the error; the answer is set up
                // before the click so the question is handled as soon as it opens.
                Answer(request => Click(request, "linkLabelIgnore"));
                Click(Shown(form), "linkLabelClose");

                // Ignore writes the new reading into the baseline, so this fall of D1 no longer
                // counts, and marks the error handled in Errors.xml.
                Assert.Contains("<Value>90</Value>", Smart(s));
                Assert.True(new ErrorContainer(s.File("Errors.xml")).GetError("D1", "5").Handled);
                // The form checks again at once and finds D2's fall of attribute 198.
                Error next = Assert.IsType<Error>(Shown(form));
                Assert.Equal("D2", next.Drive.Name);
                Answer(request => Click(request, "linkLabelShowAgain"));
                Click(next, "linkLabelClose");
                Assert.Null(Shown(form));
            }
        }

        [Fact]
        public void ShowAgainKeepsTheErrorForTheNextCheck()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Readings(Drive("D1", A(5, 100), 3));
                PopupForm form = s.Form();
                s.Readings(Drive("D1", A(5, 90), 3));
                Item(form, "showStatusToolStripMenuItem").PerformClick();

                // Show again leaves the baseline at 100, so the next tick compares 90 against it
                // and reports the error again.
                Answer(request => Click(request, "linkLabelShowAgain"));
                Click(Shown(form), "linkLabelClose");

                Assert.Null(Shown(form));
                Assert.DoesNotContain("<Value>90</Value>", Smart(s));
                Tick(form);
                Assert.IsType<Error>(Shown(form));
            }
        }

        [Fact]
        public void TheSettingsPanelShowsAndStoresEachValueAndHidesOnClose()
        {
            using (Sandbox s = new Sandbox())
            {
                // Stored before the form is made, so the panel must show these values when it
                // opens.
                s.Db.SetEntry("BackgroundWorkerRefreshRate", 60);
                s.Db.SetEntry("WarningSmartData", false);
                PopupForm form = s.Form();
                Item(form, "settingsToolStripMenuItem").PerformClick();
                Assert.Same(form, Shown(form));
                // The panel is the PopupForm itself, shown at full opacity and hidden on close by
                // dropping to opacity 0.
                Assert.Equal(1, form.Opacity);
                Assert.Equal("60", Get<ComboBox>(form, "comboBoxRefreshRate").Text);
                Assert.False(Get<CheckBox>(form, "checkBoxWarningSmartData").Checked);

                // Each control stores its value at once; the autostart box edits the Run key,
                // which a second AutostartManager reads back.
                Get<CheckBox>(form, "checkBoxStartWithWindows").Checked = true;
                Assert.True(new AutostartManager("CheckDriveBackgroundGuard", "").AutostartEnabled);
                Get<CheckBox>(form, "checkBoxStartWithWindows").Checked = false;
                Get<ComboBox>(form, "comboBoxRefreshRate").SelectedItem = "5";
                Get<CheckBox>(form, "checkBoxWarningCheckDrive").Checked = false;
                Get<CheckBox>(form, "checkBoxWarningSmartData").Checked = true;
                Assert.Equal(5, s.Db.GetValue("BackgroundWorkerRefreshRate", 0));
                // The rate is in minutes: 5 × 60 × 1000 gives the timer 300000 ms.
                Assert.Equal(5 * 60 * 1000, Get<Timer>(form, "timer1").Interval);
                Assert.False(s.Db.GetValue("WarningsCheckDrive", true));
                Assert.True(s.Db.GetValue("WarningSmartData", false));
                // Each of the five changes above, the two autostart switches included, sends one
                // Settings message; Wait allows time for their delivery.
                Assert.True(Wait(() => s.Received.Count(m => m == "Settings") == 5));
                Assert.False(new AutostartManager("CheckDriveBackgroundGuard", "").AutostartEnabled);

                Click(form, "linkLabelClose");
                Assert.Null(Shown(form));
                Assert.Equal(0, form.Opacity);
            }
        }

        [Fact]
        public void AStoredRefreshRateOutsideTheListShowsAs30()
        {
            using (Sandbox s = new Sandbox())
            {
                // 7 is not among the list's choices, so the combo falls back to 30 and the timer
                // to 30 × 60 × 1000 = 1800000 ms.
                s.Db.SetEntry("BackgroundWorkerRefreshRate", 7);
                PopupForm form = s.Form();
                Assert.Equal("30", Get<ComboBox>(form, "comboBoxRefreshRate").Text);
                Assert.Equal(30 * 60 * 1000, Get<Timer>(form, "timer1").Interval);
            }
        }

        /// <summary>
        /// Builds one attribute; raw is 0 and threshold 10 unless given.
        /// </summary>
        static SmartAttribute S(int id, int value, long raw = 0, int threshold = 10)
        {
            return new SmartAttribute { Id = (byte)id, Value = value, RawValue1 = raw, Threshold = threshold };
        }

        /// <summary>
        /// checkSmartDrive of a drive whose attribute was old and is now n: "ok", or the name, the
        /// criticality and the id that it reports.
        /// </summary>
        static string Compare(PopupForm form, SmartAttribute old, SmartAttribute n)
        {
            // The arguments sit in an array so that the values checkSmartDrive writes to its
            // by-reference parameters come back in slots 2 to 4; both drives are named D, so they
            // stand for the same drive.
            object[] args = { new Drive { Name = "D", SmartAttributes = { old } }, new Drive { Name = "D", SmartAttributes = { n } }, "", false, (byte)0 };
            // True means nothing to report; otherwise the reported name, criticality and id are
            // joined, for example "ReadErrorRate True 1".
            return (bool)Call(form, "checkSmartDrive", args) ? "ok" : args[2] + " " + args[3] + " " + args[4];
        }

        [Fact]
        public void EachSectorAttributeIsCriticalWhenItsValueFallsAndNotWhenOnlyItsRawCountRises()
        {
            using (Sandbox s = new Sandbox())
            {
                PopupForm form = s.Form();
                foreach (var attribute in new[] { Tuple.Create(5, "ReallocatedSectorCount"), Tuple.Create(198, "ReportedUncorrectableErrors"), Tuple.Create(197, "CurrentPendingSectorCount") })
                {
                    int id = attribute.Item1;
                    // Identical readings, with raw 2 on both sides, are ok.
                    Assert.Equal("ok", Compare(form, S(id, 100, 2), S(id, 100, 2)));
                    // A fall of the normalized value by just one, from 100 to 99, is already
                    // critical.
                    Assert.Equal(attribute.Item2 + " True " + id, Compare(form, S(id, 100), S(id, 99)));
                    // A rise of only the raw count, from 0 to 1, is still reported, but as not
                    // critical.
                    Assert.Equal(attribute.Item2 + " False " + id, Compare(form, S(id, 100), S(id, 100, 1)));
                }
            }
        }

        [Fact]
        public void TheReadErrorRateCountsOnlyAFallingValueAndIsCriticalBelowTheThreshold()
        {
            using (Sandbox s = new Sandbox())
            {
                PopupForm form = s.Form();
                // For this attribute a raw rise from 0 to 9 with an unchanged value is ignored.
                Assert.Equal("ok", Compare(form, S(1, 100, 0, 50), S(1, 100, 9, 50)));
                // A fall from 100 to 60 stays above the threshold of 50, so it is not critical; a
                // fall to 40 goes below it and is critical.
                Assert.Equal("ReadErrorRate False 1", Compare(form, S(1, 100, 0, 50), S(1, 60, 0, 50)));
                Assert.Equal("ReadErrorRate True 1", Compare(form, S(1, 100, 0, 50), S(1, 40, 0, 50)));
            }
        }

        [Fact]
        public void AHandledReadErrorRateErrorIsSuppressedFor24HoursFromItsHandling()
        {
            using (Sandbox s = new Sandbox())
            {
                PopupForm form = s.Form();
                // The form's own container, so the handled entry is the one that checkSmartDrive
                // consults.
                ErrorContainer errors = Get<ErrorContainer>(form, "errors");
                errors.Handled("D", "1");
                // Handling stamps the current time; moving it 23 hours back puts it just inside
                // the 24-hour window.
                DateTime handled = DateTime.Now.AddHours(-23);
                errors.GetError("D", "1").LastError = handled;

                // Suppressed, so the result is ok, yet the occurrence is still counted (0 to 1)
                // and, because the entry is handled, its time stays at 23 hours ago.
                Assert.Equal("ok", Compare(form, S(1, 100, 0, 50), S(1, 60, 0, 50)));
                Assert.Equal(handled, errors.GetError("D", "1").LastError);
                Assert.Equal(1, errors.GetError("D", "1").Count);

                // At 25 hours the window has passed, and the same fall is reported again.
                errors.GetError("D", "1").LastError = DateTime.Now.AddHours(-25);
                Assert.Equal("ReadErrorRate False 1", Compare(form, S(1, 100, 0, 50), S(1, 60, 0, 50)));
            }
        }

        [Fact]
        public void TheAgeOfCheckDrivesLastRunIsItsDaysPastTheLimitOrNeverOrUnknown()
        {
            using (Sandbox s = new Sandbox())
            {
                PopupForm form = s.Form();
                // -1 when LastStartDate is missing; -2 when it is not a date.
                Assert.Equal(-1, Call(form, "checkCheckDrive"));
                s.Db.SetEntry("LastStartDate", "unknown");
                Assert.Equal(-2, Call(form, "checkCheckDrive"));
                s.Db.SetEntry("LastStartDate", DateTime.Now.AddDays(-45.5).ToString("yyyy-MM-dd HH:mm:ss"));
                // With no stored limit, a run 45.5 days ago yields 45; a limit of 50 days puts
                // that run within range, which yields 0.
                Assert.Equal(45, Call(form, "checkCheckDrive"));
                s.Db.SetEntry("WarningsCheckDriveDays", 50);
                Assert.Equal(0, Call(form, "checkCheckDrive"));
            }
        }

        [Fact]
        public void ANewFixedDiskJoinsTheBaselineAndARemovableDiskIsNeverCompared()
        {
            using (Sandbox s = new Sandbox())
            {
                s.Readings(Drive("D1", A(5, 100), 3));
                s.Db.SetEntry("LastStartDate", Now);
                PopupForm form = s.Form();
                // D2 is a new fixed disk and USB a removable one (type 2).
                s.Readings(Drive("D1", A(5, 100), 3), Drive("D2", A(5, 100), 3), Drive("USB", A(5, 100), 2));
                Tick(form);
                // The tick adds the new fixed disk to the baseline but leaves the removable one
                // out.
                Assert.Contains("D2", Smart(s));
                Assert.DoesNotContain("USB", Smart(s));

                // USB's value halves from 100 to 50, yet nothing opens, because removable disks
                // are never compared.
                s.Readings(Drive("D1", A(5, 100), 3), Drive("D2", A(5, 100), 3), Drive("USB", A(5, 50), 2));
                Tick(form);
                Assert.Null(Shown(form));
                s.Readings(Drive("D1", A(5, 100), 3), Drive("D2", A(5, 90), 3));
                Tick(form);
                // D2 was added to the baseline at 100 on the earlier tick, so its fall to 90 is
                // reported.
                Assert.Equal("D2", Assert.IsType<Error>(Shown(form)).Drive.Name);
            }
        }

        [Fact]
        public void TheErrorPopupDescribesEachAttributeAndHidesWhatDoesNotApply()
        {
            // The expected descriptions come from the standard language itself, so the test holds
            // whatever its entries say.
            LanguageInfo lang = new AbFlexTrans.AbFlexTrans().GetStandardLanguage();
            Func<Error, string, Control> control = (error, name) => Get<Control>(error, name);
            foreach (string name in new[] { "ReallocatedSectorCount", "ReportedUncorrectableErrors", "CurrentPendingSectorCount", "ReadErrorRate" })
            {
                // Each of the four known attributes takes its description from the language entry
                // DriveCheck.Guard.Error followed by its name.
                Assert.Equal(lang.GetEntry("DriveCheck.Guard.Error." + name), control(new Error(lang, name, true, null, 5), "labelControlDescription").Text);
            }
            // An unlisted name and an empty name each get their own fixed text.
            Assert.Equal("An unknown SMART value got worse.", control(new Error(lang, "Other", true, null, 5), "labelControlDescription").Text);
            Assert.Equal("A SMART value got worse.", control(new Error(lang, "", true, null, 5), "labelControlDescription").Text);

            // The forms are shown first because Control.Visible reports false for every control
            // whose form is not displayed.
            using (Error named = new Error(lang, "ReadErrorRate", true, new Drive { Name = "D1" }, 1))
            using (Error unnamed = new Error(lang, "ReadErrorRate", false, new Drive(), 1))
            using (Error english = new Error(null, "ReadErrorRate", false, new Drive(), 1))
            {
                named.Show();
                unnamed.Show();
                english.Show();
                // A named drive with a critical error shows the name and a recommendation; an
                // unnamed drive with a non-critical error hides the drive label and the
                // recommendation.
                Assert.True(control(named, "labelControlDriveName").Visible && control(named, "labelControlRecommendation").Visible);
                Assert.Equal("D1", control(named, "labelControlDriveName").Text);
                Assert.False(control(unnamed, "labelControlDriveLabel").Visible || control(unnamed, "labelControlRecommendation").Visible);
                // Without a language the popup falls back to English text and keeps the drive
                // label visible.
                Assert.Equal("Currently no errors have occurred.", control(english, "labelControlDescription").Text);
                Assert.True(control(english, "labelControlDriveLabel").Visible);
            }
        }
    }
}
