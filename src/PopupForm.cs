/*
 * Runs a tray-resident guard that compares current SMART attributes of each disk against a
 * baseline snapshot kept in Smart.xml, and checks how long ago CheckDrive was last started. The
 * result sets the tray icon and, depending on the flags passed to check, opens one Error, Warning
 * or NoProblems popup. Only one popup is tracked at a time, in the shown field; this form itself
 * doubles as the settings panel and is made visible by opacity rather than Show/Hide. Text
 * messages exchanged with the main CheckDrive program start one-shot timers that recheck, reload
 * settings or close the guard. Settings changed here are written to the settings store and
 * announced with a "Settings" message.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using Controller;
using AbSettingsKeeper;
using AbFlexTrans;
using AbMessages;
using System.Collections.Generic;

namespace CheckDriveBackgroundGuard {
	/// <summary>
	/// Hidden settings window plus tray icon owner; it stays loaded for the whole lifetime of the
	/// guard and shows itself by raising Opacity.
	/// </summary>
	public class PopupForm : System.Windows.Forms.Form
	{
		// Declarationen
		private SettingsKeeper SettingKeeper;

		private AbFlexTrans.AbFlexTrans FlexTrans;
		private AbFlexTrans.LanguageInfo Language;
		private Controller.AutostartManager autostartManager;
		/// <summary>
		/// Baseline SMART snapshot, loaded lazily from smartDataFile by checkSmartData and written
		/// back whenever a drive is added or an attribute is accepted.
		/// </summary>
		private DriveContainer serializedDriveData;
		/// <summary>
		/// The single popup being tracked: this form while the settings panel is visible, an Error,
		/// Warning or NoProblems form, or null when nothing is open.
		/// </summary>
		private Form shown;
		/// <summary>
		/// Per-drive, per-attribute error records stored in Errors.xml; stays null when the
		/// settings location has no directory, and every use checks for that.
		/// </summary>
		private Controller.ErrorContainer errors;
		private string smartDataFile = "";
		private string appName = "CheckDrive";

		private readonly IMessageReceiver _messageReceiver;
		/// <summary>
		/// Gate for SendMessage; UpdateSettings clears it while it fills the controls so their
		/// change handlers do not send "Settings" back.
		/// </summary>
		private bool sendMessage;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMainApplication;
		private System.Windows.Forms.CheckBox checkBoxWarningSmartData;
		private System.Windows.Forms.CheckBox checkBoxWarningCheckDrive;
		private System.Windows.Forms.ComboBox comboBoxRefreshRate;
		private System.Windows.Forms.Label labelRefreshRate;
		private System.Windows.Forms.CheckBox checkBoxStartWithWindows;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.LinkLabel linkLabelClose;
		private System.Windows.Forms.Label labelHeader;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private System.Windows.Forms.ToolStripMenuItem showStatusToolStripMenuItem;
		private System.Windows.Forms.Timer timerStopApp;
		private System.Windows.Forms.Timer timerCheck;
		private System.Windows.Forms.Timer timerSettings;

		// Methoden
		public PopupForm(SettingsKeeper sk, LanguageInfo l, AbFlexTrans.AbFlexTrans ft, AutostartManager autostartM)
		{
			//
			// Forms-Designer-Unterstützung
			//
			InitializeComponent();
			
			// Without a control box the window has no close button, so the settings panel is
			// dismissed only through linkLabelClose or hide().
			ControlBox = false;

			SettingKeeper = sk;
			Language = l;
			FlexTrans = ft;
			autostartManager = autostartM;			

			#region Message Receiver Initialisierung
			// Message Receiver
            try
            {
				// A failure to set up messaging is swallowed, so the guard still runs without
				// receiving commands from CheckDrive.
				_messageReceiver = new MessageReceiver("CheckDriveBackgroundGuard");
				_messageReceiver.StartListening(MessageReceivedHandler);
            }
            catch (Exception)
            {
			}
			#endregion

			// Smart.xml and Errors.xml are placed in the same directory as the settings; if that
			// directory is empty both paths stay unset.
			string configPath = SettingKeeper.GetSettingLocation(false);
			string dir = Path.GetDirectoryName(configPath);

			if (!string.IsNullOrEmpty(dir))
			{
				smartDataFile = Path.Combine(dir, "Smart.xml");
				errors = new Controller.ErrorContainer(Path.Combine(dir, "Errors.xml"));
			}
			
			// The form is loaded but invisible until show() raises the opacity.
			Opacity = 0;
			sendMessage = true;
		}
		
		/// <summary>
		/// Moves the form to the bottom-right corner of its screen's working area, for example
		/// right 1920 and bottom 1040 with the fixed 353x330 size give location (1567, 710).
		/// </summary>
		private void show()
		{
			try
			{
				Rectangle workingArea = Screen.GetWorkingArea(this);
				int w = workingArea.Right;
				int h = workingArea.Bottom;

				Location = new Point(w - Width, h - Height);
				Opacity = 100;
			}
			catch (ObjectDisposedException) { }
		}

		/// <summary>
		/// Marshals to the UI thread first, then only starts a one-shot timer; the timer tick stops
		/// itself and does the work later, outside the receiver callback. Unknown or empty messages
		/// are ignored.
		/// </summary>
		private void MessageReceivedHandler(string message)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => MessageReceivedHandler(message)));
				return;
			}

			if (!string.IsNullOrEmpty(message))
			{
				if (message.Equals("Started", StringComparison.OrdinalIgnoreCase))
				{
					timerCheck.Start();
				}
				else if (message.Equals("Stop", StringComparison.OrdinalIgnoreCase))
				{
					timerStopApp.Start();
				}
				else if (message.Equals("Settings", StringComparison.OrdinalIgnoreCase))
				{
					timerSettings.Start();
				}
			}
		}

		/// <summary>
		/// Makes at most two send attempts, waiting 100 ms after a failed one; if both fail the
		/// message is dropped silently.
		/// </summary>
		private void SendMessage(string message)
		{
			if (sendMessage)
			{
				for (int i = 0; i < 2; i++)
				{
					try
					{
						MessageSender.SendMessage("CheckDrive", message);
					}
					catch (Exception)
					{
						System.Threading.Thread.Sleep(100);
						continue;
					}

					break;
				}
			}
		}
		
		/// <summary>
		/// Only clears shown when the settings panel itself is tracked, so an open Error or Warning
		/// popup stays tracked.
		/// </summary>
		private void hide()
		{
			if (shown == this)
			{
				shown = null;
			}

			Opacity = 0;
		}
		
		/// <summary>
		/// The refresh rate is stored in minutes and converted to milliseconds, for example 30
		/// becomes 30 * 60000 = 1,800,000 ms; restarting the timer resets its countdown.
		/// </summary>
		private void StartTimer()
		{
			// Value in minuts
			int interval = 30;

			interval = SettingKeeper.GetValue("BackgroundWorkerRefreshRate", 30);

			// Value in milliseconds
			interval = interval * (60 * 1000);

			timer1.Interval = interval;
			timer1.Start();
		}

		/// <summary>
		/// Periodic check only when no popup or settings panel is open; onlyError suppresses the
		/// NoProblems popup so a healthy state stays silent.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (shown == null)
			{
				check(true, true, false);
			}
		}

		private void StopTimer()
		{
			timer1.Stop();
		}

		/// <summary>
		/// Texts are read from the Language field set in the constructor; when that field is null
		/// no control text changes.
		/// </summary>
		public void setLanguage(LanguageInfo language)
		{
			if (Language != null)
			{
				checkBoxStartWithWindows.Text = Language.GetEntry("DriveCheck.Info.Autostart");
				labelRefreshRate.Text = Language.GetEntry("DriveCheck.Info.RefreshRate");
				checkBoxWarningCheckDrive.Text = string.Format(Language.GetEntry("DriveCheck.Guard.WarningsCheckDrive"), appName);
				checkBoxWarningSmartData.Text = Language.GetEntry("DriveCheck.Guard.WarningSmartData");
				string guard = Language.GetEntry("DriveCheck.Info.BackgroundGuard");
				notifyIcon1.Text = appName + " " + guard;
				notifyIcon1.BalloonTipTitle = guard;
				toolStripMainApplication.Text = string.Format(Language.GetEntry("DriveCheck.Start"), appName);
				exitToolStripMenuItem.Text = Language.GetEntry("DriveCheck.ButtonExit");
				settingsToolStripMenuItem.Text = Language.GetEntry("DriveCheck.Settings");
				labelHeader.Text = Language.GetEntry("DriveCheck.Settings");
				linkLabelClose.Text = Language.GetEntry("DriveCheck.Guard.Close");
				labelControl2.Text = Language.GetEntry("DriveCheck.Info.Minutes");
				showStatusToolStripMenuItem.Text = Language.GetEntry("DriveCheck.Guard.ShowStatus");
			}
		}

		/// <summary>
		/// Order matters: settings are loaded before the first check so the warning flags are set,
		/// and the first check runs without any popup so only the tray icon is updated.
		/// </summary>
		private void PopupForm_Load(object sender, EventArgs e)
		{
			SendMessage("Started");
			setLanguage(null);
			UpdateSettings();
			check(false, false, false);
			StartTimer();
		}

		/// <summary>
		/// SMART data is checked first; the CheckDrive age is checked only when SMART is fine, so
		/// at most one popup opens. force shows Error or Warning even when its warning checkbox is
		/// cleared; onlyError skips the NoProblems popup.
		/// </summary>
		private void check(bool openPopup, bool onlyError, bool force)
		{
			// Any other open popup is closed before a new check so it cannot be replaced without
			// being closed.
			if (shown != null && (shown != this))
			{
				shown.Close();
			}

			string valueName = "";
			bool critical = false;
			byte valueId = 0;
			Drive drive = null;

			bool smartOk = checkSmartData(out valueName, out critical, out valueId, out drive);

			if (!smartOk)
			{
				notifyIcon1.Icon = global::CheckDriveBackgroundGuard.Properties.Resources.ErrorIcon1;

				if (openPopup && (checkBoxWarningSmartData.Checked || force))
				{
					shown = new Error(Language, valueName, critical, drive, valueId);
					shown.Closed += new EventHandler(shown_Closed);
					shown.Show();
				}
			}
			else
			{
				// Any non-zero result counts as a warning, including -1 (no last start date) and
				// -2 (entry without a date).
				int checkdriveResult = checkCheckDrive();

				if (checkdriveResult != 0)
				{
					notifyIcon1.Icon = global::CheckDriveBackgroundGuard.Properties.Resources.WarningIcon1;
					if (openPopup && (checkBoxWarningCheckDrive.Checked || force))
					{
						shown = new Warning(checkdriveResult, Language);
						shown.Closed += new EventHandler(shown_Closed);
						shown.Show();
					}
				}
				else
				{
					notifyIcon1.Icon = global::CheckDriveBackgroundGuard.Properties.Resources.OkIcon1;
					if (openPopup && !onlyError)
					{
						shown = new NoProblems(Language);
						shown.Closed += new EventHandler(shown_Closed);
						shown.Show();
					}
				}
			}
		}

		/// <summary>
		/// Acts on the user's choice in the closed popup; exceptions are swallowed so a failing
		/// follow-up action cannot break the form.
		/// </summary>
		private void shown_Closed(object sender, EventArgs e)
		{
			try
			{
				shown.Closed -= new EventHandler(shown_Closed);

				if (shown is Warning)
				{
					Warning w = shown as Warning;
					if (w.StartCheckDrive)
					{
						startCheckDrive();
					}

					if (w.NoRemember)
					{
						// Clearing the checkbox triggers its CheckedChanged handler, which stores
						// the setting and sends "Settings".
						checkBoxWarningCheckDrive.Checked = false;
					}
				}

				if (shown is Error)
				{
					Error err = shown as Error;
					if (err.StartCheckDrive)
					{
						startCheckDrive();
						// Starting CheckDrive accepts the current value as the new baseline
						// without opening a follow-up popup.
						ignoreValue(err.Drive, err.ValueName, err.ValueId, false);
					}
					else
					{
						// Otherwise the user is asked whether to ignore the error; on OK the value
						// is accepted and the recheck may open the next popup.
						CloseRequest request = new CloseRequest(Language);
						if (request.ShowDialog() == DialogResult.OK)
						{
							ignoreValue(err.Drive, err.ValueName, err.ValueId, true);
						}
					}
				}

				// The recheck after "Ignore this error" may have opened the next popup, which stays tracked.
				if (shown == sender)
				{
					shown = null;
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Accepts the current value of one SMART attribute as the new baseline: the stored
		/// attribute with the same Id on the drive with the same name is replaced by the current
		/// one, the snapshot is saved and the error is marked handled. Any failure is swallowed and
		/// the recheck still runs.
		/// </summary>
		private void ignoreValue(Drive drive, string vName, byte valueId, bool openPopup)
		{
			try
			{
				List<LogicalDisk> driveList = Smart.getLogicalDisks(false);

				if (serializedDriveData != null && serializedDriveData.Drives != null && driveList != null && driveList.Count > 0)
				{
					LogicalDisk ld = driveList.Find(p => p.Drive != null && p.Drive.Name.Equals(drive.Name));

					if (ld != null)
					{
						Drive n = ld.Drive;
						Drive ol = serializedDriveData.Drives.Find(p => p.Name.Equals(drive.Name));

						if (n != null && ol != null && n.SmartAttributes != null && ol.SmartAttributes != null && n.SmartAttributes.Count > 0 && ol.SmartAttributes.Count > 0)
						{
							SmartAttribute newVal = n.SmartAttributes.Find(p => p.Id == valueId);
							int oldIndex = ol.SmartAttributes.FindIndex(p => p.Id == valueId);

							if (newVal != null && oldIndex >= 0)
							{
								// Set the new value.
								ol.SmartAttributes[oldIndex] = newVal;

								serializeDrives(serializedDriveData);

								if (errors != null)
								{
									errors.Handled(drive.ToString(), valueId.ToString());
								}
							}
						}
					}
				}
			}
			catch (Exception) { }

			// onlyError is true, so after accepting a value only another error or warning can open
			// a popup.
			check(openPopup, true, false);
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			timer1.Stop();
			this.Close();
		}

		private void toolStripMainApplication_Click(object sender, EventArgs e)
		{
			startCheckDrive();
		}

		/// <summary>
		/// Launches CheckDrive.exe from the directory of the entry assembly; on failure the
		/// exception and the attempted path are shown in a message box.
		/// </summary>
		private void startCheckDrive()
		{
			string path = null;
			
			try
			{
				path = Assembly.GetEntryAssembly().Location;
				path = Path.GetDirectoryName(path);

				if (!string.IsNullOrEmpty(path))
				{
					path = Path.Combine(path, "CheckDrive.exe");
					Process.Start(path);
				}
			}
			catch (Exception ex)
			{
				if (string.IsNullOrEmpty(path))
				{
					MessageBox.Show("Path is null!" + "\r\n" + ex.ToString());
				}
				else
				{
					MessageBox.Show("Path: " + path + " \r\n" + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Reloads the settings into the controls before showing the panel, after closing any other
		/// tracked popup.
		/// </summary>
		private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (shown != null && (shown != this))
			{
				shown.Close();
			}

			UpdateSettings();
			shown = this;
			show();
		}
		
		/// <summary>
		/// All timers are stopped so no tick runs during shutdown, and disposing the tray icon
		/// removes it from the notification area.
		/// </summary>
		private void PopupForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				StopTimer();
				timerStopApp.Stop();
				timerCheck.Stop();
				timerSettings.Stop();
				notifyIcon1.Dispose();
			}
			catch (Exception)
			{ }
		}
		
		private void PopupForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// sendMessage is forced back on because UpdateSettings may have left it cleared if it
			// was interrupted.
			sendMessage = true;
			SendMessage("Stopped");
		}

		/// <summary>
		/// Reloads the settings from the store into the controls on the UI thread;
		/// ObjectDisposedException during shutdown is ignored.
		/// </summary>
		private void UpdateSettings()
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.Invoke(new MethodInvoker(() => UpdateSettings()));
				}
				else
				{
					// The timer is paused while the controls change, because the combo box handler
					// restarts it; StartTimer at the end applies the final refresh rate.
					StopTimer();
					sendMessage = false;

					SettingKeeper = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.Db, "DriveCheck", true);

					checkBoxStartWithWindows.Checked = autostartManager.AutostartEnabled;

					checkBoxWarningCheckDrive.Checked = (SettingKeeper.GetValue("WarningsCheckDrive", true));
					checkBoxWarningSmartData.Checked = (SettingKeeper.GetValue("WarningSmartData", true));

					int refreshRate = SettingKeeper.GetValue("BackgroundWorkerRefreshRate", 30);
					// Only the values offered in the combo box are selected directly; any other
					// stored value, for example 15, shows "30" instead.
					switch (refreshRate)
					{
						case 1:
						case 5:
						case 10:
						case 30:
						case 60:
						case 120:
						case 240:
							comboBoxRefreshRate.SelectedItem = refreshRate.ToString();
							break;
						default:
							comboBoxRefreshRate.SelectedItem = "30";
							break;
					}

					sendMessage = true;
					StartTimer();
				}
			}
			catch (ObjectDisposedException) { }
		}
		
		private void checkBoxStartWithWindows_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxStartWithWindows.Checked)
			{
				autostartManager.SyncAutostart(true);
			}
			else
			{
				autostartManager.SyncAutostart(false);
			}

			SendMessage("Settings");
		}

		/// <summary>
		/// The combo box text is parsed as minutes, stored, and StartTimer reads it back to apply
		/// the new interval at once.
		/// </summary>
		private void comboBoxRefreshRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			SettingKeeper = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.Db, "DriveCheck", true);
			SettingKeeper.SetEntry("BackgroundWorkerRefreshRate", Convert.ToInt32(comboBoxRefreshRate.Text));
			StartTimer();

			SendMessage("Settings");
		}

		private void checkBoxWarningCheckDrive_CheckedChanged(object sender, EventArgs e)
		{
			SettingKeeper = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.Db, "DriveCheck", true);
			SettingKeeper.SetEntry("WarningsCheckDrive", checkBoxWarningCheckDrive.Checked);

			SendMessage("Settings");
		}

		private void checkBoxWarningSmartData_CheckedChanged(object sender, EventArgs e)
		{
			SettingKeeper = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.Db, "DriveCheck", true);
			SettingKeeper.SetEntry("WarningSmartData", checkBoxWarningSmartData.Checked);

			SendMessage("Settings");
		}
		
		private void linkLabelClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			hide();
		}

		/// <summary>
		/// Returns 0 when CheckDrive was started within the configured number of days, otherwise
		/// the number of whole days since the last start, or -1 when no LastStartDate entry exists
		/// and -2 when it has no date. Example: 45.7 days with a limit of 30 returns 45.
		/// </summary>
		private int checkCheckDrive()
		{
			int days = 30;
			SettingEntry se = null;

			SettingKeeper = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.Db, "DriveCheck", true);
			days = SettingKeeper.GetValue("WarningsCheckDriveDays", 30);
			se = SettingKeeper.GetEntry("LastStartDate");

			if (se == null)
			{
				return -1;
			}
			else
			{
				DateTime? date = se.DateValue;

				if (date != null)
				{
					TimeSpan ts = DateTime.Now - date.Value;
					if (ts.TotalDays > days)
					{
						return (int)ts.TotalDays;
					}
					else
					{
						return 0;
					}
				}

				return -2;								 
			}
		}

		/// <summary>
		/// Returns true when SMART data is fine or cannot be checked. On the first run the baseline
		/// is loaded from Smart.xml; if that fails it is built from the current disks and true is
		/// returned, since there is nothing to compare yet. Any exception also yields true.
		/// </summary>
		private bool checkSmartData(out string valueName, out bool critical, out byte valueId, out Controller.Drive drive)
		{ 
			drive = null;
			valueName = "";
			critical = false;
			valueId = 0;

			try
			{
				List<LogicalDisk> driveList = Smart.getLogicalDisks(false);

				if (serializedDriveData == null)
				{
					if (!deserializeDrives() || serializedDriveData == null)
					{
						if (driveList != null && driveList.Count > 0)
						{
							serializedDriveData = new DriveContainer();

							foreach (LogicalDisk ld in driveList)
							{
								// Only DriveType 3 disks with at least one SMART attribute become
								// part of the baseline.
								if (ld.DriveType == 3 && ld.Drive != null && ld.Drive.SmartAttributes != null && ld.Drive.SmartAttributes.Count > 0)
								{
									bool isNewDrive = !serializedDriveData.Drives.Contains(ld.Drive);

									if (isNewDrive)
									{
										serializedDriveData.Drives.Add(ld.Drive);
									}
								}
							}

							if (serializedDriveData.Drives.Count > 0)
							{
								serializeDrives(serializedDriveData);
							}
						}
						return true;
					}
				}

				return checkSmartDrives(serializedDriveData, driveList, ref valueName, ref critical, ref valueId, ref drive);
			}
			catch (Exception)
			{
				return true;
			}
		}

		/// <summary>
		/// Compares each current disk with its baseline entry and stops at the first drive that
		/// fails, returning that baseline drive through the drive parameter. A disk with no
		/// baseline entry is appended and the snapshot saved immediately.
		/// </summary>
		private bool checkSmartDrives(DriveContainer container, List<LogicalDisk> driveList, ref string valueName, ref bool critical, ref byte valueId, ref Controller.Drive drive)
		{
			if (container != null && container.Drives != null && container.Drives.Count > 0)
			{
				if (driveList != null && driveList.Count > 0)
				{
					foreach (LogicalDisk ld in driveList)
					{
						if (ld.DriveType == 3 && ld.Drive != null && ld.Drive.SmartAttributes != null && ld.Drive.SmartAttributes.Count > 0)
						{
							Drive n = container.getDriveifExists(ld.Drive);

							if (n != null)
							{
								if (!checkSmartDrive(n, ld.Drive, ref valueName, ref critical, ref valueId))
								{
									drive = n;
									return false;
								}
							}
							else
							{
								container.Drives.Add(ld.Drive);
								serializeDrives(container);
							}
						}
					}
				}
			}

			return true;
		}

		// true = ok, false = drive should be replaced
		private bool checkSmartDrive(Drive old, Controller.Drive n, ref string valueName, ref bool critical, ref byte valueId)
		{
			if (old != null && n != null)
			{
				if (old.SmartAttributes != null && n.SmartAttributes != null)
				{
					if (old.SmartAttributes.Count > 0 && n.SmartAttributes.Count > 0)
					{
						List<SmartAttribute> oldList = old.SmartAttributes;
						List<SmartAttribute> newList = n.SmartAttributes;

						/*
						 * Id 5 = Anzahl neu zugeordneter Sektoren
						 */
						SmartAttribute oldAttrib = oldList.Find(p => p.Id == 5);
						SmartAttribute newAttrib = newList.Find(p => p.Id == 5);

						if (oldAttrib != null && newAttrib != null)
						{
							if (newAttrib.Value < oldAttrib.Value)
							{
								valueName = "ReallocatedSectorCount";
								critical = true;
								valueId = 5;
								increaseValue(n.ToString(), "5");
								return false;
							}
							else if (newAttrib.RawValue1 > oldAttrib.RawValue1)
							{
								valueName = "ReallocatedSectorCount";
								valueId = 5;
								critical = false;
								increaseValue(n.ToString(), "5");
								return false;
							}
						}

						/*
						 * Id 198 = Nicht korrigierbarer Sektorfehler
						 */
						oldAttrib = oldList.Find(p => p.Id == 198);
						newAttrib = newList.Find(p => p.Id == 198);

						if (oldAttrib != null && newAttrib != null)
						{
							if (newAttrib.Value < oldAttrib.Value)
							{
								valueName = "ReportedUncorrectableErrors";
								valueId = 198;
								critical = true;
								increaseValue(n.ToString(), "198");
								return false;
							}
							else if (newAttrib.RawValue1 > oldAttrib.RawValue1)
							{
								valueName = "ReportedUncorrectableErrors";
								valueId = 198;
								critical = false;
								increaseValue(n.ToString(), "198");
								return false;
							}
						}

						/*
						 * Id 197 = Sektor unter Beobachtung
						 */
						oldAttrib = oldList.Find(p => p.Id == 197);
						newAttrib = newList.Find(p => p.Id == 197);

						if (oldAttrib != null && newAttrib != null)
						{
							if (newAttrib.Value < oldAttrib.Value)
							{
								valueName = "CurrentPendingSectorCount";
								valueId = 197;
								critical = true;
								increaseValue(n.ToString(), "197");
								return false;
							}
							else if (newAttrib.RawValue1 > oldAttrib.RawValue1)
							{
								valueName = "CurrentPendingSectorCount";
								valueId = 197;
								critical = false;
								increaseValue(n.ToString(), "197");
								return false;
							}
						}

						/*
						 * Id 1 = Rohdatenfehlerrate
						 */
						oldAttrib = oldList.Find(p => p.Id == 1);
						newAttrib = newList.Find(p => p.Id == 1);

						// Attribute 1 is evaluated only when its normalized Value drops; a value
						// below the attribute's Threshold is critical.
						if (oldAttrib != null && newAttrib != null && newAttrib.Value < oldAttrib.Value)
						{
							valueName = "ReadErrorRate";
							valueId = 1;
							if (newAttrib.Value < newAttrib.Threshold)
							{
								critical = true;
								increaseValue(n.ToString(), "1");
								return false;
							}
							else
							{
								// A drop that stays above the threshold is suppressed for 24 hours
								// after the error was last marked handled; it is still counted but
								// the drive reports as fine.
								DateTime now = DateTime.Now;
								// Check if error has already been handled.
								DriveError error = errors != null ? errors.GetError(n.ToString(), "1") : null;
								if (error != null)
								{
									if (error.LastError != null && error.Handled == true)
									{
										TimeSpan? diff = now - error.LastError;
										TimeSpan check = new TimeSpan(24, 0, 0);
										if (diff < check)
										{
											increaseValue(n.ToString(), "1");
											return true;
										}											 
									}
								}

								critical = false;
								increaseValue(n.ToString(), "1");
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Counts a finding for the drive and attribute; "Error" is sent to CheckDrive only when
		/// increaseError reports true.
		/// </summary>
		private void increaseValue(string drive, string valueName)
		{
			if (errors != null)
			{
				if (errors.increaseError(drive, valueName))
				{
					SendMessage("Error");
				}
			}
		}

		/// <summary>
		/// Overwrites Smart.xml with the whole snapshot; an empty snapshot is never written, and
		/// write errors are shown in a message box.
		/// </summary>
		private void serializeDrives(DriveContainer serializationObj)
		{
			if (serializationObj != null && serializationObj.Drives != null && serializationObj.Drives.Count > 0)
			{
				try
				{
					XmlSerializer s = new XmlSerializer(typeof(DriveContainer));	
					TextWriter w = new StreamWriter(smartDataFile);		
					
					try
					{
						s.Serialize(w, serializationObj);
					}
					finally
					{
						w.Close();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
			}			
		}

		/// <summary>
		/// Replaces the baseline field with the contents of Smart.xml; returns false when the file
		/// is missing or cannot be read, after showing the error.
		/// </summary>
		private bool deserializeDrives()
		{
			if (File.Exists(smartDataFile))
			{
				try
				{
					XmlSerializer s = new XmlSerializer(typeof(DriveContainer));
					FileStream r = new FileStream(smartDataFile, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

					try
					{
						this.serializedDriveData = (DriveContainer)s.Deserialize(r);
						return true;
					}
					finally
					{
						r.Close();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString());
					return false;
				}		
			}

			return false;
		}


		/// <summary>
		/// Left click forces a full status check with a popup, including NoProblems; it does
		/// nothing while an Error, Warning or NoProblems popup is open, and hides the settings
		/// panel first.
		/// </summary>
		private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (shown != null && (shown != this))
				{
					return;
				}

				hide();
				check(true, false, true);
			}
		}

		private void showStatusToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (shown != null && (shown != this))
			{
				return;
			}

			hide();
			check(true, false, true);
		}

		/// <summary>
		/// One-shot: the timer stops itself before closing so it fires once per "Stop" message.
		/// </summary>
		private void timerStopApp_Tick(object sender, EventArgs e)
		{
			timerStopApp.Stop();
			this.Close();
		}

		/// <summary>
		/// One-shot recheck after CheckDrive reports "Started"; it updates only the tray icon and
		/// opens no popup.
		/// </summary>
		private void timerCheck_Tick(object sender, EventArgs e)
		{
			timerCheck.Stop();
			check(false, false, false);
		}

		/// <summary>
		/// One-shot reload after CheckDrive reports changed settings.
		/// </summary>
		private void timerSettings_Tick(object sender, EventArgs e)
		{
			timerSettings.Stop();
			UpdateSettings();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Von Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckDriveBackgroundGuard.PopupForm));
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMainApplication = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkBoxWarningSmartData = new System.Windows.Forms.CheckBox();
			this.checkBoxWarningCheckDrive = new System.Windows.Forms.CheckBox();
			this.comboBoxRefreshRate = new System.Windows.Forms.ComboBox();
			this.labelRefreshRate = new System.Windows.Forms.Label();
			this.checkBoxStartWithWindows = new System.Windows.Forms.CheckBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelHeader = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.linkLabelClose = new System.Windows.Forms.LinkLabel();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.timerStopApp = new System.Windows.Forms.Timer(this.components);
			this.timerCheck = new System.Windows.Forms.Timer(this.components);
			this.timerSettings = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.pictureBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.SuspendLayout();
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.BalloonTipText = "CheckDrive";
			this.notifyIcon1.BalloonTipTitle = "Background Guard";
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "CheckDrive Background Guard";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								this.showStatusToolStripMenuItem,
																								this.toolStripMainApplication,
																								this.settingsToolStripMenuItem,
																								this.exitToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(162, 92);
			// 
			// showStatusToolStripMenuItem
			// 
			this.showStatusToolStripMenuItem.Name = "showStatusToolStripMenuItem";
			this.showStatusToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.showStatusToolStripMenuItem.Text = "Show Status";
			this.showStatusToolStripMenuItem.Click += new System.EventHandler(this.showStatusToolStripMenuItem_Click);
			// 
			// toolStripMainApplication
			// 
			this.toolStripMainApplication.Name = "toolStripMainApplication";
			this.toolStripMainApplication.Size = new System.Drawing.Size(161, 22);
			this.toolStripMainApplication.Text = "Start CheckDrive";
			this.toolStripMainApplication.Click += new System.EventHandler(this.toolStripMainApplication_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.settingsToolStripMenuItem.Text = "Settings";
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// checkBoxWarningSmartData
			// 
			this.checkBoxWarningSmartData.AutoSize = true;
			this.checkBoxWarningSmartData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.checkBoxWarningSmartData.Location = new System.Drawing.Point(12, 151);
			this.checkBoxWarningSmartData.Name = "checkBoxWarningSmartData";
			this.checkBoxWarningSmartData.Size = new System.Drawing.Size(242, 19);
			this.checkBoxWarningSmartData.TabIndex = 3;
			this.checkBoxWarningSmartData.Text = "Warning, if Smart data has deteriorated ";
			this.checkBoxWarningSmartData.UseVisualStyleBackColor = true;
			this.checkBoxWarningSmartData.CheckedChanged += new System.EventHandler(this.checkBoxWarningSmartData_CheckedChanged);
			// 
			// checkBoxWarningCheckDrive
			// 
			this.checkBoxWarningCheckDrive.AutoSize = true;
			this.checkBoxWarningCheckDrive.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.checkBoxWarningCheckDrive.Location = new System.Drawing.Point(12, 126);
			this.checkBoxWarningCheckDrive.Name = "checkBoxWarningCheckDrive";
			this.checkBoxWarningCheckDrive.Size = new System.Drawing.Size(221, 19);
			this.checkBoxWarningCheckDrive.TabIndex = 3;
			this.checkBoxWarningCheckDrive.Text = "Warning if CheckDrive was not used";
			this.checkBoxWarningCheckDrive.UseVisualStyleBackColor = true;
			this.checkBoxWarningCheckDrive.CheckedChanged += new System.EventHandler(this.checkBoxWarningCheckDrive_CheckedChanged);
			// 
			// comboBoxRefreshRate
			// 
			this.comboBoxRefreshRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.comboBoxRefreshRate.FormattingEnabled = true;
			this.comboBoxRefreshRate.Items.AddRange(new object[] {
																	 "1",
																	 "5",
																	 "10",
																	 "30",
																	 "60",
																	 "120",
																	 "240"});
			this.comboBoxRefreshRate.Location = new System.Drawing.Point(156, 93);
			this.comboBoxRefreshRate.Name = "comboBoxRefreshRate";
			this.comboBoxRefreshRate.Size = new System.Drawing.Size(98, 23);
			this.comboBoxRefreshRate.TabIndex = 2;
			this.comboBoxRefreshRate.SelectedIndexChanged += new System.EventHandler(this.comboBoxRefreshRate_SelectedIndexChanged);
			// 
			// labelRefreshRate
			// 
			this.labelRefreshRate.AutoSize = true;
			this.labelRefreshRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.labelRefreshRate.Location = new System.Drawing.Point(9, 96);
			this.labelRefreshRate.Name = "labelRefreshRate";
			this.labelRefreshRate.Size = new System.Drawing.Size(79, 15);
			this.labelRefreshRate.TabIndex = 1;
			this.labelRefreshRate.Text = "Refresh Rate";
			// 
			// checkBoxStartWithWindows
			// 
			this.checkBoxStartWithWindows.AutoSize = true;
			this.checkBoxStartWithWindows.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.checkBoxStartWithWindows.Location = new System.Drawing.Point(12, 70);
			this.checkBoxStartWithWindows.Name = "checkBoxStartWithWindows";
			this.checkBoxStartWithWindows.Size = new System.Drawing.Size(129, 19);
			this.checkBoxStartWithWindows.TabIndex = 0;
			this.checkBoxStartWithWindows.Text = "Start with Windows";
			this.checkBoxStartWithWindows.UseVisualStyleBackColor = true;
			this.checkBoxStartWithWindows.CheckedChanged += new System.EventHandler(this.checkBoxStartWithWindows_CheckedChanged);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Controls.Add(this.labelHeader);
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = global::CheckDriveBackgroundGuard.Properties.Resources.BlauerBalken;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(337, 50);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// labelHeader
			// 
			this.labelHeader.AutoSize = true;
			this.labelHeader.BackColor = System.Drawing.Color.Transparent;
			this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.labelHeader.ForeColor = System.Drawing.Color.White;
			this.labelHeader.Location = new System.Drawing.Point(54, 16);
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.Size = new System.Drawing.Size(67, 17);
			this.labelHeader.TabIndex = 8;
			this.labelHeader.Text = "Settings";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::CheckDriveBackgroundGuard.Properties.Resources.SettingsIcon;
			this.pictureBox2.Location = new System.Drawing.Point(8, 5);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(42, 42);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 5;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::CheckDriveBackgroundGuard.Properties.Resources.iStock_000005321153XSmall;
			this.pictureBox3.Location = new System.Drawing.Point(9, 196);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(88, 94);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox3.TabIndex = 6;
			this.pictureBox3.TabStop = false;
			// 
			// linkLabelClose
			// 
			this.linkLabelClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelClose.Location = new System.Drawing.Point(117, 265);
			this.linkLabelClose.Name = "linkLabelClose";
			this.linkLabelClose.Size = new System.Drawing.Size(195, 13);
			this.linkLabelClose.TabIndex = 7;
			this.linkLabelClose.TabStop = true;
			this.linkLabelClose.Text = "Close";
			this.linkLabelClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkLabelClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClose_LinkClicked);
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(262, 98);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(41, 13);
			this.labelControl2.TabIndex = 8;
			this.labelControl2.Text = "minutes.";
			// 
			// timerStopApp
			// 
			this.timerStopApp.Tick += new System.EventHandler(this.timerStopApp_Tick);
			// 
			// timerCheck
			// 
			this.timerCheck.Tick += new System.EventHandler(this.timerCheck_Tick);
			// 
			// timerSettings
			// 
			this.timerSettings.Tick += new System.EventHandler(this.timerSettings_Tick);
			// 
			// PopupForm
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Alert;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(337, 296);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.checkBoxStartWithWindows);
			this.Controls.Add(this.checkBoxWarningSmartData);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.checkBoxWarningCheckDrive);
			this.Controls.Add(this.linkLabelClose);
			this.Controls.Add(this.labelRefreshRate);
			this.Controls.Add(this.comboBoxRefreshRate);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(353, 330);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(353, 330);
			this.Name = "PopupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PopupForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PopupForm_FormClosed);
			this.Load += new System.EventHandler(this.PopupForm_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.pictureBox1.ResumeLayout(false);
			this.pictureBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
