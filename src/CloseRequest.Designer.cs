namespace CheckDriveBackgroundGuard
{
    partial class CloseRequest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloseRequest));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelControlDescription = new DevExpress.XtraEditors.LabelControl();
            this.linkLabelShowAgain = new System.Windows.Forms.LinkLabel();
            this.linkLabelIgnore = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::CheckDriveBackgroundGuard.Properties.Resources.QuestionMark;
            this.pictureBox1.Location = new System.Drawing.Point(12, 32);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(79, 83);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // labelControlDescription
            // 
            this.labelControlDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlDescription.Location = new System.Drawing.Point(111, 31);
            this.labelControlDescription.Name = "labelControlDescription";
            this.labelControlDescription.Size = new System.Drawing.Size(298, 39);
            this.labelControlDescription.TabIndex = 1;
            this.labelControlDescription.Text = "Shall this error will be ignored in the future or do you want to see it again? New" +
    " errors of this kind will be shown furthermore.";
            // 
            // linkLabelShowAgain
            // 
            this.linkLabelShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelShowAgain.Location = new System.Drawing.Point(140, 117);
            this.linkLabelShowAgain.Name = "linkLabelShowAgain";
            this.linkLabelShowAgain.Size = new System.Drawing.Size(139, 13);
            this.linkLabelShowAgain.TabIndex = 2;
            this.linkLabelShowAgain.TabStop = true;
            this.linkLabelShowAgain.Text = "Show again";
            this.linkLabelShowAgain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelShowAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelShowAgain_LinkClicked);
            // 
            // linkLabelIgnore
            // 
            this.linkLabelIgnore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelIgnore.Location = new System.Drawing.Point(285, 117);
            this.linkLabelIgnore.Name = "linkLabelIgnore";
            this.linkLabelIgnore.Size = new System.Drawing.Size(134, 13);
            this.linkLabelIgnore.TabIndex = 3;
            this.linkLabelIgnore.TabStop = true;
            this.linkLabelIgnore.Text = "Ignore this error";
            this.linkLabelIgnore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelIgnore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelIgnore_LinkClicked);
            // 
            // CloseRequest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(438, 154);
            this.Controls.Add(this.linkLabelIgnore);
            this.Controls.Add(this.linkLabelShowAgain);
            this.Controls.Add(this.labelControlDescription);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(444, 182);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(444, 182);
            this.Name = "CloseRequest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CheckDrive";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl labelControlDescription;
        private System.Windows.Forms.LinkLabel linkLabelShowAgain;
        private System.Windows.Forms.LinkLabel linkLabelIgnore;

    }
}
