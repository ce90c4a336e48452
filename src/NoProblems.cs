using System;
using System.Drawing;
using System.Windows.Forms;
using AbFlexTrans;

namespace CheckDriveBackgroundGuard
{
    public partial class NoProblems : Form
    {
        public NoProblems(LanguageInfo lang)
        {
            InitializeComponent();

            ControlBox = false;
            // Invisible until NoProblems_Shown has moved it.
            Opacity = 0;

            // With a null language, all designer texts stay.
            if (lang != null)
            {
                labelControlTitle.Text = lang.GetEntry("DriveCheck.Guard.NoProblemsHeader");
                labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.NoProblems");
                linkLabelClose.Text = lang.GetEntry("DriveCheck.Guard.CloseThisWindow");
            }
        }

        /// <summary>
        /// Puts the form in the bottom-right corner of the working area.
        /// </summary>
        private void NoProblems_Shown(object sender, EventArgs e)
        {
            int right = Screen.GetWorkingArea(this).Right;
            int bottom = Screen.GetWorkingArea(this).Bottom;
            this.Location = new Point(right - this.Width, bottom - this.Height);
            Opacity = 100;
        }

        private void linkLabelClose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Close();
        }
    }
}
