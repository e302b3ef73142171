namespace PhotoSlip
{
    partial class About
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MessageLab = new System.Windows.Forms.Label();
            this.TitleLab = new System.Windows.Forms.Label();
            this.HomePageUrl = new System.Windows.Forms.LinkLabel();
            this.SupportUrl = new System.Windows.Forms.LinkLabel();
            this.VersionLable = new System.Windows.Forms.Label();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.ExitBtn = new PhotoSlip.CustContrls.NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).BeginInit();
            this.pic_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_min
            // 
            this.btn_min.Size = new System.Drawing.Size(57, 23);
            this.btn_min.Visible = false;
            // 
            // btn_close
            // 
            this.btn_close.Size = new System.Drawing.Size(69, 23);
            // 
            // MessageLab
            // 
            this.MessageLab.AutoSize = true;
            this.MessageLab.BackColor = System.Drawing.Color.Transparent;
            this.MessageLab.Location = new System.Drawing.Point(117, 256);
            this.MessageLab.Name = "MessageLab";
            this.MessageLab.Size = new System.Drawing.Size(287, 24);
            this.MessageLab.TabIndex = 120;
            this.MessageLab.Text = "Copyright© 2013 Evretix All Rights Reserved \r\nDeveloped by Evretix Software Corporation.";
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(22, 11);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(35, 12);
            this.TitleLab.TabIndex = 117;
            this.TitleLab.Text = "About";
            this.TitleLab.Visible = false;
            // 
            // HomePageUrl
            // 
            this.HomePageUrl.AutoSize = true;
            this.HomePageUrl.BackColor = System.Drawing.Color.Transparent;
            this.HomePageUrl.LinkColor = System.Drawing.Color.Blue;
            this.HomePageUrl.Location = new System.Drawing.Point(193, 170);
            this.HomePageUrl.Name = "HomePageUrl";
            this.HomePageUrl.Size = new System.Drawing.Size(149, 12);
            this.HomePageUrl.TabIndex = 124;
            this.HomePageUrl.TabStop = true;
            this.HomePageUrl.Text = "Evretix Webcam Studio";
            this.HomePageUrl.Click += new System.EventHandler(this.HomePageUrl_Click);
            // 
            // SupportUrl
            // 
            this.SupportUrl.AutoSize = true;
            this.SupportUrl.BackColor = System.Drawing.Color.Transparent;
            this.SupportUrl.LinkColor = System.Drawing.Color.Blue;
            this.SupportUrl.Location = new System.Drawing.Point(193, 140);
            this.SupportUrl.Name = "SupportUrl";
            this.SupportUrl.Size = new System.Drawing.Size(65, 12);
            this.SupportUrl.TabIndex = 123;
            this.SupportUrl.TabStop = true;
            this.SupportUrl.Text = "SupportUrl";
            this.SupportUrl.Click += new System.EventHandler(this.SupportUrl_Click);
            // 
            // VersionLable
            // 
            this.VersionLable.AutoSize = true;
            this.VersionLable.BackColor = System.Drawing.Color.Transparent;
            this.VersionLable.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VersionLable.Location = new System.Drawing.Point(183, 92);
            this.VersionLable.Name = "VersionLable";
            this.VersionLable.Size = new System.Drawing.Size(104, 16);
            this.VersionLable.TabIndex = 126;
            this.VersionLable.Text = "VersionLable";
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.Location = new System.Drawing.Point(462, 12);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(94, 21);
            this.ExitBtn.TabIndex = 127;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 354);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.VersionLable);
            this.Controls.Add(this.MessageLab);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.SupportUrl);
            this.Controls.Add(this.HomePageUrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.FAboutForm_Load);
            this.Controls.SetChildIndex(this.HomePageUrl, 0);
            this.Controls.SetChildIndex(this.SupportUrl, 0);
            this.Controls.SetChildIndex(this.TitleLab, 0);
            this.Controls.SetChildIndex(this.MessageLab, 0);
            this.Controls.SetChildIndex(this.VersionLable, 0);
            this.Controls.SetChildIndex(this.pic_main, 0);
            this.Controls.SetChildIndex(this.ExitBtn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).EndInit();
            this.pic_main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label MessageLab;
        private System.Windows.Forms.Label TitleLab;
        private System.Windows.Forms.LinkLabel HomePageUrl;
        private System.Windows.Forms.LinkLabel SupportUrl;
        private System.Windows.Forms.Label VersionLable;
        private System.Windows.Forms.Timer StartTimer;
        private PhotoSlip.CustContrls.NewButton ExitBtn;
    }
}
