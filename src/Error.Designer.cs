namespace CheckDriveBackgroundGuard
{
    partial class Error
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
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelControlName = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTitle = new DevExpress.XtraEditors.LabelControl();
            this.labelControlRecommendation = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDescription = new DevExpress.XtraEditors.LabelControl();
            this.labelControlWarning = new DevExpress.XtraEditors.LabelControl();
            this.linkLabelStartCheckDrive = new System.Windows.Forms.LinkLabel();
            this.linkLabelClose = new System.Windows.Forms.LinkLabel();
            this.labelControlDriveLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDriveName = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pictureBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox3.Image = global::CheckDriveBackgroundGuard.Properties.Resources.Doktor;
            this.pictureBox3.Location = new System.Drawing.Point(8, 365);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(74, 76);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 3;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::CheckDriveBackgroundGuard.Properties.Resources.ErrorIcon;
            this.pictureBox2.Location = new System.Drawing.Point(8, 5);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(36, 39);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Controls.Add(this.labelControlName);
            this.pictureBox1.Controls.Add(this.labelControlTitle);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::CheckDriveBackgroundGuard.Properties.Resources.RoterBalken;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(283, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // labelControlName
            // 
            this.labelControlName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControlName.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelControlName.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlName.Location = new System.Drawing.Point(47, 8);
            this.labelControlName.Name = "labelControlName";
            this.labelControlName.Size = new System.Drawing.Size(72, 16);
            this.labelControlName.TabIndex = 6;
            this.labelControlName.Text = "CheckDrive";
            // 
            // labelControlTitle
            // 
            this.labelControlTitle.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControlTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelControlTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlTitle.Location = new System.Drawing.Point(47, 28);
            this.labelControlTitle.Name = "labelControlTitle";
            this.labelControlTitle.Size = new System.Drawing.Size(150, 16);
            this.labelControlTitle.TabIndex = 5;
            this.labelControlTitle.Text = "Reminder - Drive check";
            // 
            // labelControlRecommendation
            // 
            this.labelControlRecommendation.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelControlRecommendation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlRecommendation.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControlRecommendation.Location = new System.Drawing.Point(0, 40);
            this.labelControlRecommendation.Name = "labelControlRecommendation";
            this.labelControlRecommendation.Padding = new System.Windows.Forms.Padding(2);
            this.labelControlRecommendation.Size = new System.Drawing.Size(263, 20);
            this.labelControlRecommendation.TabIndex = 7;
            this.labelControlRecommendation.Text = "Currently no errors have occurred.";
            // 
            // labelControlDescription
            // 
            this.labelControlDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelControlDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControlDescription.Location = new System.Drawing.Point(0, 20);
            this.labelControlDescription.Name = "labelControlDescription";
            this.labelControlDescription.Padding = new System.Windows.Forms.Padding(2);
            this.labelControlDescription.Size = new System.Drawing.Size(263, 20);
            this.labelControlDescription.TabIndex = 5;
            this.labelControlDescription.Text = "Currently no errors have occurred.";
            // 
            // labelControlWarning
            // 
            this.labelControlWarning.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelControlWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControlWarning.Location = new System.Drawing.Point(0, 0);
            this.labelControlWarning.Name = "labelControlWarning";
            this.labelControlWarning.Padding = new System.Windows.Forms.Padding(2);
            this.labelControlWarning.Size = new System.Drawing.Size(263, 20);
            this.labelControlWarning.TabIndex = 6;
            this.labelControlWarning.Text = "Currently no errors have occurred.";
            // 
            // linkLabelStartCheckDrive
            // 
            this.linkLabelStartCheckDrive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelStartCheckDrive.Location = new System.Drawing.Point(88, 406);
            this.linkLabelStartCheckDrive.Name = "linkLabelStartCheckDrive";
            this.linkLabelStartCheckDrive.Size = new System.Drawing.Size(183, 13);
            this.linkLabelStartCheckDrive.TabIndex = 7;
            this.linkLabelStartCheckDrive.TabStop = true;
            this.linkLabelStartCheckDrive.Text = "Start CheckDrive now";
            this.linkLabelStartCheckDrive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelStartCheckDrive.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelStartCheckDrive_LinkClicked);
            // 
            // linkLabelClose
            // 
            this.linkLabelClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelClose.Location = new System.Drawing.Point(91, 428);
            this.linkLabelClose.Name = "linkLabelClose";
            this.linkLabelClose.Size = new System.Drawing.Size(180, 13);
            this.linkLabelClose.TabIndex = 8;
            this.linkLabelClose.TabStop = true;
            this.linkLabelClose.Text = "Close this window";
            this.linkLabelClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelClose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Close_LinkClicked);
            // 
            // labelControlDriveLabel
            // 
            this.labelControlDriveLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControlDriveLabel.Location = new System.Drawing.Point(8, 58);
            this.labelControlDriveLabel.Name = "labelControlDriveLabel";
            this.labelControlDriveLabel.Size = new System.Drawing.Size(35, 14);
            this.labelControlDriveLabel.TabIndex = 9;
            this.labelControlDriveLabel.Text = "Drive:";
            // 
            // labelControlDriveName
            // 
            this.labelControlDriveName.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelControlDriveName.Location = new System.Drawing.Point(77, 58);
            this.labelControlDriveName.Name = "labelControlDriveName";
            this.labelControlDriveName.Size = new System.Drawing.Size(31, 14);
            this.labelControlDriveName.TabIndex = 9;
            this.labelControlDriveName.Text = "Name";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelControlRecommendation);
            this.panel1.Controls.Add(this.labelControlDescription);
            this.panel1.Controls.Add(this.labelControlWarning);
            this.panel1.Location = new System.Drawing.Point(8, 78);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(263, 281);
            this.panel1.TabIndex = 10;
            // 
            // Error
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(283, 452);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelControlDriveName);
            this.Controls.Add(this.labelControlDriveLabel);
            this.Controls.Add(this.linkLabelClose);
            this.Controls.Add(this.linkLabelStartCheckDrive);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(299, 486);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(299, 486);
            this.Name = "Error";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.Error_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pictureBox1.ResumeLayout(false);
            this.pictureBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl labelControlRecommendation;
        private DevExpress.XtraEditors.LabelControl labelControlTitle;
        private DevExpress.XtraEditors.LabelControl labelControlName;
        private DevExpress.XtraEditors.LabelControl labelControlDescription;
        private DevExpress.XtraEditors.LabelControl labelControlWarning;
        private System.Windows.Forms.LinkLabel linkLabelStartCheckDrive;
        private System.Windows.Forms.LinkLabel linkLabelClose;
        private DevExpress.XtraEditors.LabelControl labelControlDriveLabel;
        private DevExpress.XtraEditors.LabelControl labelControlDriveName;
        private System.Windows.Forms.Panel panel1;

    }
}
