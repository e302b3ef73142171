namespace PhotoSlip
{
    partial class FormTemplate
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate));
            this.MainImage = new System.Windows.Forms.PictureBox();
            this.TitleLab = new System.Windows.Forms.Label();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.BackColorLab = new System.Windows.Forms.Label();
            this.BackTranLab = new System.Windows.Forms.Label();
            this.ColorDig = new System.Windows.Forms.ColorDialog();
            this.BorderColorLab = new System.Windows.Forms.Label();
            this.SelectedColorLab = new System.Windows.Forms.Label();
            this.WebBor = new System.Windows.Forms.WebBrowser();
            this.SelectedColorBtn = new PhotoSlip.CustContrls.ColorCustomice.ColorCustomice();
            this.BorderColorBtn = new PhotoSlip.CustContrls.ColorCustomice.ColorCustomice();
            this.RepeatCheck = new PhotoSlip.CustContrls.NewCheckButton(this.components);
            this.TrackBar = new duolaimi.Controls.TrackBarPic();
            this.AutoTranCheck = new PhotoSlip.CustContrls.NewCheckButton(this.components);
            this.AutoCheck = new PhotoSlip.CustContrls.NewCheckButton(this.components);
            this.LoopCheck = new PhotoSlip.CustContrls.NewCheckButton(this.components);
            this.BackColorBtn = new PhotoSlip.CustContrls.ColorCustomice.ColorCustomice();
            this.MinBtn = new PhotoSlip.CustContrls.NewButton();
            this.OkBtn = new PhotoSlip.CustContrls.NewButton();
            this.CancelBtn = new PhotoSlip.CustContrls.NewButton();
            this.ExitBtn = new PhotoSlip.CustContrls.NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).BeginInit();
            this.pic_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_main
            // 
            this.pic_main.Size = new System.Drawing.Size(17, 22);
            // 
            // btn_min
            // 
            this.btn_min.Size = new System.Drawing.Size(36, 22);
            this.btn_min.Visible = false;
            // 
            // btn_close
            // 
            this.btn_close.Size = new System.Drawing.Size(36, 36);
            // 
            // MainImage
            // 
            this.MainImage.Location = new System.Drawing.Point(15, 42);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new System.Drawing.Size(69, 53);
            this.MainImage.TabIndex = 9;
            this.MainImage.TabStop = false;
            this.MainImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainImage_MouseDown);
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(109, 12);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(55, 13);
            this.TitleLab.TabIndex = 10;
            this.TitleLab.Text = "Customize";
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // BackColorLab
            // 
            this.BackColorLab.AutoSize = true;
            this.BackColorLab.BackColor = System.Drawing.Color.Transparent;
            this.BackColorLab.Location = new System.Drawing.Point(204, 68);
            this.BackColorLab.Name = "BackColorLab";
            this.BackColorLab.Size = new System.Drawing.Size(92, 13);
            this.BackColorLab.TabIndex = 21;
            this.BackColorLab.Text = "Background Color";
            // 
            // BackTranLab
            // 
            this.BackTranLab.AutoSize = true;
            this.BackTranLab.BackColor = System.Drawing.Color.Transparent;
            this.BackTranLab.Location = new System.Drawing.Point(204, 155);
            this.BackTranLab.Name = "BackTranLab";
            this.BackTranLab.Size = new System.Drawing.Size(72, 13);
            this.BackTranLab.TabIndex = 22;
            this.BackTranLab.Text = "BackTranLab";
            // 
            // BorderColorLab
            // 
            this.BorderColorLab.AutoSize = true;
            this.BorderColorLab.BackColor = System.Drawing.Color.Transparent;
            this.BorderColorLab.Location = new System.Drawing.Point(204, 270);
            this.BorderColorLab.Name = "BorderColorLab";
            this.BorderColorLab.Size = new System.Drawing.Size(65, 13);
            this.BorderColorLab.TabIndex = 39;
            this.BorderColorLab.Text = "Border Color";
            this.BorderColorLab.Visible = false;
            // 
            // SelectedColorLab
            // 
            this.SelectedColorLab.AutoSize = true;
            this.SelectedColorLab.BackColor = System.Drawing.Color.Transparent;
            this.SelectedColorLab.Location = new System.Drawing.Point(204, 293);
            this.SelectedColorLab.Name = "SelectedColorLab";
            this.SelectedColorLab.Size = new System.Drawing.Size(76, 13);
            this.SelectedColorLab.TabIndex = 40;
            this.SelectedColorLab.Text = "Selected Color";
            this.SelectedColorLab.Visible = false;
            // 
            // WebBor
            // 
            this.WebBor.Location = new System.Drawing.Point(12, 128);
            this.WebBor.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBor.Name = "WebBor";
            this.WebBor.Size = new System.Drawing.Size(156, 139);
            this.WebBor.TabIndex = 29;
            // 
            // SelectedColorBtn
            // 
            this.SelectedColorBtn.BackColor = System.Drawing.Color.Transparent;
            this.SelectedColorBtn.Location = new System.Drawing.Point(297, 293);
            this.SelectedColorBtn.Name = "SelectedColorBtn";
            this.SelectedColorBtn.SetColor = System.Drawing.Color.White;
            this.SelectedColorBtn.Size = new System.Drawing.Size(36, 21);
            this.SelectedColorBtn.TabIndex = 42;
            this.SelectedColorBtn.UseVisualStyleBackColor = false;
            this.SelectedColorBtn.Visible = false;
            this.SelectedColorBtn.ChangColor += new System.EventHandler(this.SelectedColorBtn_ChangColor);
            // 
            // BorderColorBtn
            // 
            this.BorderColorBtn.BackColor = System.Drawing.Color.Transparent;
            this.BorderColorBtn.Location = new System.Drawing.Point(282, 267);
            this.BorderColorBtn.Name = "BorderColorBtn";
            this.BorderColorBtn.SetColor = System.Drawing.Color.White;
            this.BorderColorBtn.Size = new System.Drawing.Size(36, 21);
            this.BorderColorBtn.TabIndex = 41;
            this.BorderColorBtn.UseVisualStyleBackColor = false;
            this.BorderColorBtn.Visible = false;
            this.BorderColorBtn.ChangColor += new System.EventHandler(this.BorderColorBtn_ChangColor);
            // 
            // RepeatCheck
            // 
            this.RepeatCheck.AutoSize = true;
            this.RepeatCheck.BackColor = System.Drawing.Color.Transparent;
            this.RepeatCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RepeatCheck.Location = new System.Drawing.Point(209, 250);
            this.RepeatCheck.Name = "RepeatCheck";
            this.RepeatCheck.NoBtnDisabled = null;
            this.RepeatCheck.NoBtnMouseDown = null;
            this.RepeatCheck.NoBtnMouseOn = null;
            this.RepeatCheck.NoBtnNormal = null;
            this.RepeatCheck.Size = new System.Drawing.Size(58, 17);
            this.RepeatCheck.TabIndex = 38;
            this.RepeatCheck.Text = "Repeat";
            this.RepeatCheck.UseVisualStyleBackColor = false;
            this.RepeatCheck.Visible = false;
            this.RepeatCheck.YesBtnDisabled = null;
            this.RepeatCheck.YesBtnMouseDown = null;
            this.RepeatCheck.YesBtnMouseOn = null;
            this.RepeatCheck.YesBtnNormal = null;
            this.RepeatCheck.CheckedChanged += new System.EventHandler(this.RepeatCheck_CheckedChanged);
            // 
            // TrackBar
            // 
            this.TrackBar.BackColor = System.Drawing.Color.Transparent;
            this.TrackBar.BtnRect = new System.Drawing.Rectangle(0, 1, 10, 19);
            this.TrackBar.CurrentValue = 0;
            this.TrackBar.IsMove = false;
            this.TrackBar.Location = new System.Drawing.Point(242, 183);
            this.TrackBar.MaxNum = 100;
            this.TrackBar.MinNum = 1;
            this.TrackBar.Name = "TrackBar";
            this.TrackBar.PlanBtnDown = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanBtnDown")));
            this.TrackBar.PlanBtnNol = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanBtnNol")));
            this.TrackBar.PlanBtnOn = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanBtnOn")));
            this.TrackBar.PlanLeft = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanLeft")));
            this.TrackBar.PlanMid = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanMid")));
            this.TrackBar.PlanMidOn = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanMidOn")));
            this.TrackBar.PlanRight = ((System.Drawing.Bitmap)(resources.GetObject("TrackBar.PlanRight")));
            this.TrackBar.Size = new System.Drawing.Size(145, 25);
            this.TrackBar.SmallChange = 1;
            this.TrackBar.TabIndex = 37;
            this.TrackBar.TrackMouseUp += new duolaimi.Controls.TrackBarPic._TrackMouseUp(this.TrackBar_TrackMouseUp);
            // 
            // AutoTranCheck
            // 
            this.AutoTranCheck.AutoSize = true;
            this.AutoTranCheck.BackColor = System.Drawing.Color.Transparent;
            this.AutoTranCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AutoTranCheck.Location = new System.Drawing.Point(207, 215);
            this.AutoTranCheck.Name = "AutoTranCheck";
            this.AutoTranCheck.NoBtnDisabled = null;
            this.AutoTranCheck.NoBtnMouseDown = null;
            this.AutoTranCheck.NoBtnMouseOn = null;
            this.AutoTranCheck.NoBtnNormal = null;
            this.AutoTranCheck.Size = new System.Drawing.Size(94, 17);
            this.AutoTranCheck.TabIndex = 36;
            this.AutoTranCheck.Text = "Auto Transition";
            this.AutoTranCheck.UseVisualStyleBackColor = false;
            this.AutoTranCheck.YesBtnDisabled = null;
            this.AutoTranCheck.YesBtnMouseDown = null;
            this.AutoTranCheck.YesBtnMouseOn = null;
            this.AutoTranCheck.YesBtnNormal = null;
            this.AutoTranCheck.CheckedChanged += new System.EventHandler(this.AutoTranCheck_CheckedChanged);
            // 
            // AutoCheck
            // 
            this.AutoCheck.AutoSize = true;
            this.AutoCheck.BackColor = System.Drawing.Color.Transparent;
            this.AutoCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AutoCheck.Location = new System.Drawing.Point(222, 119);
            this.AutoCheck.Name = "AutoCheck";
            this.AutoCheck.NoBtnDisabled = null;
            this.AutoCheck.NoBtnMouseDown = null;
            this.AutoCheck.NoBtnMouseOn = null;
            this.AutoCheck.NoBtnNormal = null;
            this.AutoCheck.Size = new System.Drawing.Size(99, 17);
            this.AutoCheck.TabIndex = 35;
            this.AutoCheck.Text = "Auto Play Music";
            this.AutoCheck.UseVisualStyleBackColor = false;
            this.AutoCheck.YesBtnDisabled = null;
            this.AutoCheck.YesBtnMouseDown = null;
            this.AutoCheck.YesBtnMouseOn = null;
            this.AutoCheck.YesBtnNormal = null;
            this.AutoCheck.CheckedChanged += new System.EventHandler(this.AutoCheck_CheckedChanged);
            // 
            // LoopCheck
            // 
            this.LoopCheck.AutoSize = true;
            this.LoopCheck.BackColor = System.Drawing.Color.Transparent;
            this.LoopCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LoopCheck.Location = new System.Drawing.Point(222, 96);
            this.LoopCheck.Name = "LoopCheck";
            this.LoopCheck.NoBtnDisabled = null;
            this.LoopCheck.NoBtnMouseDown = null;
            this.LoopCheck.NoBtnMouseOn = null;
            this.LoopCheck.NoBtnNormal = null;
            this.LoopCheck.Size = new System.Drawing.Size(78, 17);
            this.LoopCheck.TabIndex = 33;
            this.LoopCheck.Text = "Music Loop";
            this.LoopCheck.UseVisualStyleBackColor = false;
            this.LoopCheck.YesBtnDisabled = null;
            this.LoopCheck.YesBtnMouseDown = null;
            this.LoopCheck.YesBtnMouseOn = null;
            this.LoopCheck.YesBtnNormal = null;
            this.LoopCheck.CheckedChanged += new System.EventHandler(this.LoopCheck_CheckedChanged);
            // 
            // BackColorBtn
            // 
            this.BackColorBtn.BackColor = System.Drawing.Color.Transparent;
            this.BackColorBtn.Location = new System.Drawing.Point(312, 65);
            this.BackColorBtn.Name = "BackColorBtn";
            this.BackColorBtn.SetColor = System.Drawing.Color.Red;
            this.BackColorBtn.Size = new System.Drawing.Size(36, 21);
            this.BackColorBtn.TabIndex = 32;
            this.BackColorBtn.UseVisualStyleBackColor = false;
            this.BackColorBtn.ChangColor += new System.EventHandler(this.BackColorBtn_ChangColor);
            // 
            // MinBtn
            // 
            this.MinBtn.BackColor = System.Drawing.Color.Red;
            this.MinBtn.Location = new System.Drawing.Point(312, 12);
            this.MinBtn.Name = "MinBtn";
            this.MinBtn.Size = new System.Drawing.Size(75, 23);
            this.MinBtn.TabIndex = 12;
            this.MinBtn.Click += new System.EventHandler(this.MinBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.BackColor = System.Drawing.Color.Transparent;
            this.OkBtn.Location = new System.Drawing.Point(242, 349);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(94, 23);
            this.OkBtn.TabIndex = 43;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.CancelBtn.Location = new System.Drawing.Point(362, 349);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(94, 23);
            this.CancelBtn.TabIndex = 44;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.Location = new System.Drawing.Point(408, 13);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(94, 23);
            this.ExitBtn.TabIndex = 45;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // FormTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 405);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.MainImage);
            this.Controls.Add(this.SelectedColorBtn);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.BorderColorBtn);
            this.Controls.Add(this.SelectedColorLab);
            this.Controls.Add(this.BorderColorLab);
            this.Controls.Add(this.RepeatCheck);
            this.Controls.Add(this.TrackBar);
            this.Controls.Add(this.AutoTranCheck);
            this.Controls.Add(this.AutoCheck);
            this.Controls.Add(this.LoopCheck);
            this.Controls.Add(this.BackColorBtn);
            this.Controls.Add(this.WebBor);
            this.Controls.Add(this.BackTranLab);
            this.Controls.Add(this.BackColorLab);
            this.Controls.Add(this.MinBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormTemplate";
            this.Load += new System.EventHandler(this.FormTemplate_Load);
            this.Controls.SetChildIndex(this.MinBtn, 0);
            this.Controls.SetChildIndex(this.BackColorLab, 0);
            this.Controls.SetChildIndex(this.BackTranLab, 0);
            this.Controls.SetChildIndex(this.WebBor, 0);
            this.Controls.SetChildIndex(this.BackColorBtn, 0);
            this.Controls.SetChildIndex(this.LoopCheck, 0);
            this.Controls.SetChildIndex(this.AutoCheck, 0);
            this.Controls.SetChildIndex(this.AutoTranCheck, 0);
            this.Controls.SetChildIndex(this.TrackBar, 0);
            this.Controls.SetChildIndex(this.RepeatCheck, 0);
            this.Controls.SetChildIndex(this.BorderColorLab, 0);
            this.Controls.SetChildIndex(this.SelectedColorLab, 0);
            this.Controls.SetChildIndex(this.BorderColorBtn, 0);
            this.Controls.SetChildIndex(this.TitleLab, 0);
            this.Controls.SetChildIndex(this.SelectedColorBtn, 0);
            this.Controls.SetChildIndex(this.MainImage, 0);
            this.Controls.SetChildIndex(this.pic_main, 0);
            this.Controls.SetChildIndex(this.OkBtn, 0);
            this.Controls.SetChildIndex(this.CancelBtn, 0);
            this.Controls.SetChildIndex(this.ExitBtn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).EndInit();
            this.pic_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PhotoSlip.CustContrls.NewButton MinBtn;
        private System.Windows.Forms.PictureBox MainImage;
        private System.Windows.Forms.Label TitleLab;
        private System.Windows.Forms.Timer StartTimer;
        private System.Windows.Forms.Label BackColorLab;
        private System.Windows.Forms.Label BackTranLab;
        private System.Windows.Forms.WebBrowser WebBor;
        private System.Windows.Forms.ColorDialog ColorDig;
        private PhotoSlip.CustContrls.ColorCustomice.ColorCustomice BackColorBtn;
        private PhotoSlip.CustContrls.NewCheckButton LoopCheck;
        private PhotoSlip.CustContrls.NewCheckButton AutoCheck;
        private PhotoSlip.CustContrls.NewCheckButton AutoTranCheck;
        private duolaimi.Controls.TrackBarPic TrackBar;
        private PhotoSlip.CustContrls.NewCheckButton RepeatCheck;
        private System.Windows.Forms.Label BorderColorLab;
        private System.Windows.Forms.Label SelectedColorLab;
        private PhotoSlip.CustContrls.ColorCustomice.ColorCustomice BorderColorBtn;
        private PhotoSlip.CustContrls.ColorCustomice.ColorCustomice SelectedColorBtn;
        private PhotoSlip.CustContrls.NewButton OkBtn;
        private PhotoSlip.CustContrls.NewButton CancelBtn;
        private PhotoSlip.CustContrls.NewButton ExitBtn;
    }
}
