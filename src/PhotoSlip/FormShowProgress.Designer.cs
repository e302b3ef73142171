namespace PhotoSlip
{
    partial class FormShowProgress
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
            this.FileName_Label = new System.Windows.Forms.Label();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.FileInfo_Label = new System.Windows.Forms.Label();
            this.Title_Label = new System.Windows.Forms.Label();
            this.LoadInfo_Timer = new System.Windows.Forms.Timer(this.components);
            this.ProcessBar1 = new PhotoSlip.CustContrls.ImageProcessBar();
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).BeginInit();
            this.pic_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_min
            // 
            this.btn_min.Size = new System.Drawing.Size(33, 21);
            this.btn_min.Visible = false;
            // 
            // btn_close
            // 
            this.btn_close.Size = new System.Drawing.Size(33, 21);
            // 
            // FileName_Label
            // 
            this.FileName_Label.AutoSize = true;
            this.FileName_Label.BackColor = System.Drawing.Color.Transparent;
            this.FileName_Label.Location = new System.Drawing.Point(15, 62);
            this.FileName_Label.Name = "FileName_Label";
            this.FileName_Label.Size = new System.Drawing.Size(59, 12);
            this.FileName_Label.TabIndex = 13;
            this.FileName_Label.Text = "File name";
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // FileInfo_Label
            // 
            this.FileInfo_Label.AutoSize = true;
            this.FileInfo_Label.BackColor = System.Drawing.Color.Transparent;
            this.FileInfo_Label.Location = new System.Drawing.Point(15, 89);
            this.FileInfo_Label.Name = "FileInfo_Label";
            this.FileInfo_Label.Size = new System.Drawing.Size(41, 12);
            this.FileInfo_Label.TabIndex = 14;
            this.FileInfo_Label.Text = "label1";
            // 
            // Title_Label
            // 
            this.Title_Label.AutoSize = true;
            this.Title_Label.BackColor = System.Drawing.Color.Transparent;
            this.Title_Label.ForeColor = System.Drawing.Color.White;
            this.Title_Label.Location = new System.Drawing.Point(12, 9);
            this.Title_Label.Name = "Title_Label";
            this.Title_Label.Size = new System.Drawing.Size(59, 12);
            this.Title_Label.TabIndex = 15;
            this.Title_Label.Text = "File name";
            // 
            // LoadInfo_Timer
            // 
            this.LoadInfo_Timer.Tick += new System.EventHandler(this.LoadInfo_Timer_Tick);
            // 
            // ProcessBar1
            // 
            this.ProcessBar1.AlwayChangeValue = false;
            this.ProcessBar1.AlwayShowProgressBtn = false;
            this.ProcessBar1.BackColor = System.Drawing.Color.Transparent;
            this.ProcessBar1.CanChangeProgressByMouse = true;
            this.ProcessBar1.ElementOffset_h = 0;
            this.ProcessBar1.ForeColor = System.Drawing.Color.Transparent;
            this.ProcessBar1.ForeImage = null;
            this.ProcessBar1.IsMouseDown = false;
            this.ProcessBar1.IsMouseEnter = false;
            this.ProcessBar1.IsMouseEnterForBtn = false;
            this.ProcessBar1.Location = new System.Drawing.Point(14, 140);
            this.ProcessBar1.Name = "ProcessBar1";
            this.ProcessBar1.ProgressBackImage = null;
            this.ProcessBar1.ProgressHeight = 22;
            this.ProcessBar1.ProgressWidth = 367;
            this.ProcessBar1.ShowProgressBtn = false;
            this.ProcessBar1.Size = new System.Drawing.Size(367, 22);
            this.ProcessBar1.TabIndex = 16;
            this.ProcessBar1.ValueBtnColor = System.Drawing.Color.Red;
            this.ProcessBar1.ValueBtnImages = null;
            // 
            // FormShowProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 225);
            this.Controls.Add(this.ProcessBar1);
            this.Controls.Add(this.Title_Label);
            this.Controls.Add(this.FileInfo_Label);
            this.Controls.Add(this.FileName_Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormShowProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormConvert";
            this.Load += new System.EventHandler(this.FormShowProgress_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormShowProgress_MouseDown);
            this.Controls.SetChildIndex(this.pic_main, 0);
            this.Controls.SetChildIndex(this.FileName_Label, 0);
            this.Controls.SetChildIndex(this.FileInfo_Label, 0);
            this.Controls.SetChildIndex(this.Title_Label, 0);
            this.Controls.SetChildIndex(this.ProcessBar1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).EndInit();
            this.pic_main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label FileName_Label;
        private System.Windows.Forms.Timer StartTimer;
        private System.Windows.Forms.Label FileInfo_Label;
        private System.Windows.Forms.Label Title_Label;
        private PhotoSlip.CustContrls.ImageProcessBar ProcessBar1;
        private System.Windows.Forms.Timer LoadInfo_Timer;
    }
}
