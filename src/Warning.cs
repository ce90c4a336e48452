using System;
using System.Drawing;
using System.Windows.Forms;
using AbFlexTrans;

namespace CheckDriveBackgroundGuard
{
    public partial class Warning : Form
    {
        public bool StartCheckDrive
        {
            get;
            set;
        }
        public bool NoRemember
        {
            get;
            set;
        }

        /// <param name="checkdriveResult">Days since CheckDrive last ran (above 0), -1 when it never
        /// ran, -2 when the date of its last run is unknown.</param>
        public Warning(int checkdriveResult, LanguageInfo lang)
        {
            InitializeComponent();

            // Both stay false unless their link closes the form. Callers read them after the form
            // closes.
            StartCheckDrive = false;
            NoRemember = false;

            ControlBox = false;
            // Invisible until Warning_Shown has moved it.
            Opacity = 0;

            // With a null language, all designer texts stay.
            if (lang != null)
            {
                labelControlTitle.Text = lang.GetEntry("DriveCheck.Guard.WarningHeader");
                labelControlRecommendation.Text = lang.GetEntry("DriveCheck.Guard.WarningRecommendation");
                linkLabelStartCheckDrive.Text = lang.GetEntry("DriveCheck.Guard.StartCheckDrive");
                linkLabelNoRemember.Text = lang.GetEntry("DriveCheck.Guard.NoRemember");
                linkLabelClose.Text = lang.GetEntry("DriveCheck.Guard.CloseThisWindow");

                switch (checkdriveResult)
                {
                    case -1:
                        labelControlWarning.Text = lang.GetEntry("DriveCheck.Guard.CheckDriveNeverStarted");
                        break;
                    case -2:
                        labelControlWarning.Text = lang.GetEntry("DriveCheck.Guard.CheckDriveLastStartUnknown");
                        break;
                    default:
                        labelControlWarning.Text = string.Format(lang.GetEntry("DriveCheck.Guard.CheckDriveNotStarted"), checkdriveResult);
                        break;
                }
            }
        }

        /// <summary>
        /// Puts the form in the bottom-right corner of the working area.
        /// </summary>
        private void Warning_Shown(object sender, EventArgs e)
        {
            int right = Screen.GetWorkingArea(this).Right;
            int bottom = Screen.GetWorkingArea(this).Bottom;
            this.Location = new Point(right - this.Width, bottom - this.Height);
            Opacity = 100;
        }

        private void linkLabelStartCheckDrive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            StartCheckDrive = true;
            Close();
        }

        private void linkLabelNoRemember_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NoRemember = true;
            Close();
        }

        private void linkLabelClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }
    }
}
