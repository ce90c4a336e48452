/*
 * Asks whether an error should be ignored in future, and the caller reads DialogResult: OK means
 * ignore and Cancel means show again. Setting DialogResult closes a form opened with ShowDialog.
 */
using System.Windows.Forms;

namespace CheckDriveBackgroundGuard
{
    public partial class CloseRequest : Form
    {
        public CloseRequest(AbFlexTrans.LanguageInfo lang)
        {
            InitializeComponent();
            // With a null language the English texts set by InitializeComponent stay in place.
            if (lang != null)
            {
                this.Text = "CheckDrive " + lang.GetEntry("DriveCheck.Info.BackgroundGuard");
                labelControlDescription.Text = lang.GetEntry("DriveCheck.Guard.IgnoreDescription");
                linkLabelShowAgain.Text = lang.GetEntry("DriveCheck.Guard.ShowAgain");
                linkLabelIgnore.Text = lang.GetEntry("DriveCheck.Guard.Ignore");
            }
        }

        private void linkLabelShowAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void linkLabelIgnore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
