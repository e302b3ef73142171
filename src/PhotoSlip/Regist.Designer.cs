namespace PhotoSlip
{
    partial class Regist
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Regist));
            this.Version3_Label = new System.Windows.Forms.Label();
            this.Version2_Label = new System.Windows.Forms.Label();
            this.Version1_Label = new System.Windows.Forms.Label();
            this.OfficialVersion_Label = new System.Windows.Forms.Label();
            this.TitleLab = new System.Windows.Forms.Label();
            this.txtRegistrationCode = new System.Windows.Forms.TextBox();
            this.txtLicensedMail = new System.Windows.Forms.TextBox();
            this.RegistrationCode_Label = new System.Windows.Forms.Label();
            this.LicensedEMail_Label = new System.Windows.Forms.Label();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.ExitBtn = new PhotoSlip.CustContrls.NewButton();
            this.Register_Btn = new PhotoSlip.CustContrls.NewButton();
            this.BuyNow_Btn = new PhotoSlip.CustContrls.NewButton();
            this.FreeTrail_Btn = new PhotoSlip.CustContrls.NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).BeginInit();
            this.pic_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // pic_main
            // 
            this.pic_main.Size = new System.Drawing.Size(46, 33);
            // 
            // btn_min
            // 
            this.btn_min.Size = new System.Drawing.Size(30, 30);
            this.btn_min.Visible = false;
            // 
            // btn_close
            // 
            this.btn_close.Size = new System.Drawing.Size(44, 30);
            // 
            // Version3_Label
            // 
            this.Version3_Label.AutoSize = true;
            this.Version3_Label.BackColor = System.Drawing.Color.Transparent;
            this.Version3_Label.Location = new System.Drawing.Point(74, 112);
            this.Version3_Label.Name = "Version3_Label";
            this.Version3_Label.Size = new System.Drawing.Size(155, 12);
            this.Version3_Label.TabIndex = 57;
            this.Version3_Label.Text = "3.Free technical support.";
            // 
            // Version2_Label
            // 
            this.Version2_Label.AutoSize = true;
            this.Version2_Label.BackColor = System.Drawing.Color.Transparent;
            this.Version2_Label.Location = new System.Drawing.Point(77, 87);
            this.Version2_Label.Name = "Version2_Label";
            this.Version2_Label.Size = new System.Drawing.Size(143, 12);
            this.Version2_Label.TabIndex = 58;
            this.Version2_Label.Text = "2.Free upgrade support.";
            // 
            // Version1_Label
            // 
            this.Version1_Label.AutoSize = true;
            this.Version1_Label.BackColor = System.Drawing.Color.Transparent;
            this.Version1_Label.Location = new System.Drawing.Point(77, 65);
            this.Version1_Label.Name = "Version1_Label";
            this.Version1_Label.Size = new System.Drawing.Size(161, 12);
            this.Version1_Label.TabIndex = 59;
            this.Version1_Label.Text = "1.No watermark limitation.";
            // 
            // OfficialVersion_Label
            // 
            this.OfficialVersion_Label.BackColor = System.Drawing.Color.Transparent;
            this.OfficialVersion_Label.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.OfficialVersion_Label.Location = new System.Drawing.Point(77, 32);
            this.OfficialVersion_Label.Name = "OfficialVersion_Label";
            this.OfficialVersion_Label.Size = new System.Drawing.Size(308, 23);
            this.OfficialVersion_Label.TabIndex = 56;
            this.OfficialVersion_Label.Text = "Official version for registered user:";
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(331, 78);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(77, 12);
            this.TitleLab.TabIndex = 53;
            this.TitleLab.Text = "Registration";
            this.TitleLab.Visible = false;
            // 
            // txtRegistrationCode
            // 
            this.txtRegistrationCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtRegistrationCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRegistrationCode.Location = new System.Drawing.Point(124, 179);
            this.txtRegistrationCode.Name = "txtRegistrationCode";
            this.txtRegistrationCode.Size = new System.Drawing.Size(217, 14);
            this.txtRegistrationCode.TabIndex = 2;
            // 
            // txtLicensedMail
            // 
            this.txtLicensedMail.BackColor = System.Drawing.SystemColors.Window;
            this.txtLicensedMail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLicensedMail.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtLicensedMail.Location = new System.Drawing.Point(126, 151);
            this.txtLicensedMail.Name = "txtLicensedMail";
            this.txtLicensedMail.Size = new System.Drawing.Size(217, 14);
            this.txtLicensedMail.TabIndex = 1;
            // 
            // RegistrationCode_Label
            // 
            this.RegistrationCode_Label.AutoSize = true;
            this.RegistrationCode_Label.BackColor = System.Drawing.Color.Transparent;
            this.RegistrationCode_Label.Font = new System.Drawing.Font("宋体", 9F);
            this.RegistrationCode_Label.Location = new System.Drawing.Point(31, 182);
            this.RegistrationCode_Label.Name = "RegistrationCode_Label";
            this.RegistrationCode_Label.Size = new System.Drawing.Size(83, 12);
            this.RegistrationCode_Label.TabIndex = 49;
            this.RegistrationCode_Label.Text = "License code:";
            // 
            // LicensedEMail_Label
            // 
            this.LicensedEMail_Label.AutoSize = true;
            this.LicensedEMail_Label.BackColor = System.Drawing.Color.Transparent;
            this.LicensedEMail_Label.Font = new System.Drawing.Font("宋体", 9F);
            this.LicensedEMail_Label.Location = new System.Drawing.Point(31, 154);
            this.LicensedEMail_Label.Name = "LicensedEMail_Label";
            this.LicensedEMail_Label.Size = new System.Drawing.Size(89, 12);
            this.LicensedEMail_Label.TabIndex = 50;
            this.LicensedEMail_Label.Text = "License Email:";
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.Location = new System.Drawing.Point(391, 12);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(52, 33);
            this.ExitBtn.TabIndex = 133;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // Register_Btn
            // 
            this.Register_Btn.BackColor = System.Drawing.Color.Transparent;
            this.Register_Btn.ForeColor = System.Drawing.Color.Red;
            this.Register_Btn.Location = new System.Drawing.Point(234, 264);
            this.Register_Btn.Name = "Register_Btn";
            this.Register_Btn.Size = new System.Drawing.Size(109, 33);
            this.Register_Btn.TabIndex = 132;
            this.Register_Btn.Click += new System.EventHandler(this.Register_Btn_Click);
            // 
            // BuyNow_Btn
            // 
            this.BuyNow_Btn.BackColor = System.Drawing.Color.Transparent;
            this.BuyNow_Btn.ForeColor = System.Drawing.Color.Red;
            this.BuyNow_Btn.Location = new System.Drawing.Point(126, 264);
            this.BuyNow_Btn.Name = "BuyNow_Btn";
            this.BuyNow_Btn.Size = new System.Drawing.Size(75, 34);
            this.BuyNow_Btn.TabIndex = 131;
            this.BuyNow_Btn.Click += new System.EventHandler(this.BuyNow_Btn_Click);
            // 
            // FreeTrail_Btn
            // 
            this.FreeTrail_Btn.BackColor = System.Drawing.Color.Transparent;
            this.FreeTrail_Btn.ForeColor = System.Drawing.Color.Red;
            this.FreeTrail_Btn.Location = new System.Drawing.Point(24, 264);
            this.FreeTrail_Btn.Name = "FreeTrail_Btn";
            this.FreeTrail_Btn.Size = new System.Drawing.Size(75, 34);
            this.FreeTrail_Btn.TabIndex = 130;
            this.FreeTrail_Btn.Click += new System.EventHandler(this.FreeTrail_Btn_Click);
            // 
            // Regist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 356);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.Register_Btn);
            this.Controls.Add(this.BuyNow_Btn);
            this.Controls.Add(this.FreeTrail_Btn);
            this.Controls.Add(this.Version3_Label);
            this.Controls.Add(this.Version2_Label);
            this.Controls.Add(this.Version1_Label);
            this.Controls.Add(this.OfficialVersion_Label);
            this.Controls.Add(this.txtRegistrationCode);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.txtLicensedMail);
            this.Controls.Add(this.RegistrationCode_Label);
            this.Controls.Add(this.LicensedEMail_Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Regist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Registration";
            this.Load += new System.EventHandler(this.Regist_Load);
            this.Controls.SetChildIndex(this.LicensedEMail_Label, 0);
            this.Controls.SetChildIndex(this.RegistrationCode_Label, 0);
            this.Controls.SetChildIndex(this.txtLicensedMail, 0);
            this.Controls.SetChildIndex(this.TitleLab, 0);
            this.Controls.SetChildIndex(this.txtRegistrationCode, 0);
            this.Controls.SetChildIndex(this.OfficialVersion_Label, 0);
            this.Controls.SetChildIndex(this.Version1_Label, 0);
            this.Controls.SetChildIndex(this.Version2_Label, 0);
            this.Controls.SetChildIndex(this.Version3_Label, 0);
            this.Controls.SetChildIndex(this.FreeTrail_Btn, 0);
            this.Controls.SetChildIndex(this.pic_main, 0);
            this.Controls.SetChildIndex(this.BuyNow_Btn, 0);
            this.Controls.SetChildIndex(this.Register_Btn, 0);
            this.Controls.SetChildIndex(this.ExitBtn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).EndInit();
            this.pic_main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label Version3_Label;
        private System.Windows.Forms.Label Version2_Label;
        private System.Windows.Forms.Label Version1_Label;
        private System.Windows.Forms.Label OfficialVersion_Label;
        private System.Windows.Forms.Label TitleLab;
        private System.Windows.Forms.TextBox txtRegistrationCode;
        private System.Windows.Forms.TextBox txtLicensedMail;
        private System.Windows.Forms.Label RegistrationCode_Label;
        private System.Windows.Forms.Label LicensedEMail_Label;
        private System.Windows.Forms.Timer StartTimer;
        private PhotoSlip.CustContrls.NewButton FreeTrail_Btn;
        private PhotoSlip.CustContrls.NewButton BuyNow_Btn;
        private PhotoSlip.CustContrls.NewButton Register_Btn;
        private PhotoSlip.CustContrls.NewButton ExitBtn;
    }
}
