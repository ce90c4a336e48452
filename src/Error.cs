/*
 * Builds a small error popup for one drive value. The constructor fills localized texts from the
 * value name, the critical flag and the drive. The form starts transparent and without a control
 * box, and on Shown it moves to the bottom-right corner and becomes visible. The caller reads
 * StartCheckDrive after the form closes: only the "start" link sets it to true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Controller;
using AbFlexTrans;

namespace CheckDriveBackgroundGuard
{
    public partial class Error : Form
    {
        public bool StartCheckDrive
        {
            get;
            set;
        }
        public String ValueName
        {
            get;
            set;
        }
        public Drive Drive
        {
            get;
            set;
        }
        public byte ValueId
        {
            get;
            set;
        }

        /// <param name="valueName">Name of OID</param>
        /// <param name="drive">Drive object</param>
        /// <param name="valueId">ID of OID</param>
        public Error(LanguageInfo lang, String valueName, bool critical, Drive drive, byte valueId)
        {
            InitializeComponent();

            this.ValueName = valueName;
            this.Drive = drive;
            this.ValueId = valueId;

            StartCheckDrive = false;

            ControlBox = false;
            // Stays invisible so the form is not seen at its default position before Error_Shown
            // moves it.
            Opacity = 0;

            // Without a language the whole block is skipped, so every label keeps its designer
            // text, including the drive name placeholder.
            if (lang != null)
            {
                labelControlName.Text = "CheckDrive";
                labelControlTitle.Text = lang.GetEntry("DriveCheck.Guard.ErrorHeader");
                labelControlRecommendation.Text = lang.GetEntry("DriveCheck.Guard.ErrorRecommendation");
                linkLabelStartCheckDrive.Text = lang.GetEntry("DriveCheck.Guard.StartCheckDrive");
                linkLabelClose.Text = lang.GetEntry("DriveCheck.Guard.CloseThisWindow");
                labelControlDriveLabel.Text = lang.GetEntry("DriveCheck.Guard.Drive");

                if (critical)
                {
                    this.labelControlWarning.Text = lang.GetEntry("DriveCheck.Guard.SmartWarningCritical");
                }
                else
                {
                    this.labelControlWarning.Text = lang.GetEntry("DriveCheck.Guard.SmartWarning");
                }

                // With no drive, or a drive with an empty name, both the caption and the value of
                // the drive row are hidden.
                if( drive != null && !String.IsNullOrEmpty( drive.Name ))
                {
                    labelControlDriveName.Text = drive.Name;
                }
                else
                {
                    labelControlDriveLabel.Visible = false;
                    labelControlDriveName.Visible = false;
                }

                // A null or empty name selects NoErrorName, and a name outside the four cases
                // selects UnknownError.
                if (!String.IsNullOrEmpty(valueName))
                {
                    switch (valueName)
                    {
                        case "ReallocatedSectorCount":
                            labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.Error.ReallocatedSectorCount");
                            break;
                        case "ReportedUncorrectableErrors":
                            labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.Error.ReportedUncorrectableErrors");
                            break;
                        case "CurrentPendingSectorCount":
                            labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.Error.CurrentPendingSectorCount");
                            break;
                        case "ReadErrorRate":
                            labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.Error.ReadErrorRate");
                            break;
                        default:
                            labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.Error.UnknownError");
                            break;
                    }
                }
                else
                {
                    labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.Error.NoErrorName");
                }
            }

            // Runs with or without a language. For example, valueId 1 with critical false hides
            // the recommendation, while valueId 1 with critical true keeps it.
            if (valueId == 1 && !critical)
            {
                labelControlRecommendation.Visible = false;
            }
        }

        private void linkLabel_Close_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }

        private void Error_Shown(object sender, EventArgs e)
        {
            // The working area excludes the taskbar, so the form sits flush in the corner. For
            // example, with right 1920, bottom 1040 and a 299x486 form, the location is (1621,
            // 554).
            int right = Screen.GetWorkingArea(this).Right;
            int bottom = Screen.GetWorkingArea(this).Bottom;
            this.Location = new Point(right - this.Width, bottom - this.Height);
            Opacity = 100;
        }

        private void linkLabelStartCheckDrive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The flag is set before Close so it is already in place when the caller inspects it
            // after closing.
            StartCheckDrive = true;
            Close();
        }
    }
}
