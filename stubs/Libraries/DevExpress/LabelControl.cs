// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress, which no registry serves): a plain
// Windows Forms Label with the members that the designers set, Appearance and AutoSizeMode.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None
    }

    /// <summary>
    /// The colours and font of a LabelControl; each value set here is shown by the label.
    /// </summary>
    public class LabelControlAppearance
    {
        private readonly Label label;

        public LabelControlAppearance(Label label)
        {
            this.label = label;
        }

        public Color BackColor
        {
            get { return label.BackColor; }
            set { label.BackColor = value; }
        }

        public Font Font
        {
            get { return label.Font; }
            set { label.Font = value; }
        }

        public Color ForeColor
        {
            get { return label.ForeColor; }
            set { label.ForeColor = value; }
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = new LabelControlAppearance(this);
        }

        public LabelControlAppearance Appearance { get; private set; }

        /// <summary>
        /// None keeps the size that is set; Default sizes the label to its text.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value != LabelAutoSizeMode.None;
            }
        }
    }
}
