/*
 * Borderless dialog that asks for a template file name and accepts it only when it is non-empty
 * and no file with that name plus ".xml" exists under the path passed to the constructor. After a
 * DialogResult of OK, the caller reads the accepted name from the public FileNameBox. Fade-in on
 * restore, dragging by the background picture and reparenting of the labels and buttons onto that
 * picture work the same way as in NewTemplateForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PhotoSlip
{
    public class OutTempForm : Form
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.TitleLab = new Label();
            this.MainImage = new PictureBox();
            this.StartTimer = new Timer(this.components);
            this.CancelBtn = new PhotoSlip.CustContrls.NewButton();
            this.OkBtn = new PhotoSlip.CustContrls.NewButton();
            this.OutFileLab = new Label();
            this.FileNameBox = new TextBox();
            ((ISupportInitialize) this.MainImage).BeginInit();
            base.SuspendLayout();
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = Color.Transparent;
            this.TitleLab.Location = new Point(12, 9);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new Size(0x33, 13);
            this.TitleLab.TabIndex = 14;
            this.TitleLab.Text = "OutTemp";
            this.MainImage.Location = new Point(150, 120);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new Size(0x45, 0x35);
            this.MainImage.TabIndex = 13;
            this.MainImage.TabStop = false;
            this.MainImage.MouseDown += new MouseEventHandler(this.MainImage_MouseDown);
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new EventHandler(this.StartTimer_Tick);
            this.CancelBtn.BackColor = Color.Red;
            this.CancelBtn.Location = new Point(0xbf, 0xbd);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(0x4b, 0x17);
            this.CancelBtn.TabIndex = 0x10;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.OkBtn.BackColor = Color.Red;
            this.OkBtn.Location = new Point(0x5e, 0xbd);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(0x4b, 0x17);
            this.OkBtn.TabIndex = 15;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.OutFileLab.AutoSize = true;
            this.OutFileLab.BackColor = Color.Transparent;
            this.OutFileLab.Location = new Point(0x25, 0x3f);
            this.OutFileLab.Name = "OutFileLab";
            this.OutFileLab.Size = new Size(0x42, 13);
            this.OutFileLab.TabIndex = 0x11;
            this.OutFileLab.Text = "Slide Design";
            this.FileNameBox.ImeMode = ImeMode.Close;
            this.FileNameBox.Location = new Point(0x77, 60);
            this.FileNameBox.Name = "FileNameBox";
            this.FileNameBox.Size = new Size(100, 20);
            this.FileNameBox.TabIndex = 0x12;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x16f, 0x10a);
            base.Controls.Add(this.FileNameBox);
            base.Controls.Add(this.OutFileLab);
            base.Controls.Add(this.CancelBtn);
            base.Controls.Add(this.OkBtn);
            base.Controls.Add(this.TitleLab);
            base.Controls.Add(this.MainImage);
            this.FormBorderStyle = FormBorderStyle.None;
            base.Name = "OutTempForm";
            base.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "OutTempForm";
            ((ISupportInitialize) this.MainImage).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// WM_SIZE is consumed here: a restore starts the fade timer and a minimize sets the
        /// opacity to zero.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            int msg = m.Msg;
            if (msg != 5)
            {
                base.DefWndProc(ref m);
            }
            else
            {
                switch (((int) m.WParam))
                {
                    case 0:
                        this.StartTimer.Enabled = true;
                        return;

                    case 1:
                        base.Opacity = 0.0;
                        return;
                }
            }
        }

        /// <summary>
        /// Two ticks of 0.5 take the opacity from 0 to 1, and then the timer disables itself.
        /// </summary>
        private void StartTimer_Tick(object sender, EventArgs e)
        {
            base.Opacity += 0.5;
            if (base.Opacity == 1.0)
            {
                ((Timer) sender).Enabled = false;
            }
        }
        #region 控件声明
        private Label TitleLab;
        private PictureBox MainImage;
        private Timer StartTimer;
        private PhotoSlip.CustContrls.NewButton CancelBtn;
        private PhotoSlip.CustContrls.NewButton OkBtn;
        private Label OutFileLab;
        public TextBox FileNameBox;
        #endregion

        /// <summary>
        /// Folder prefix that is joined to the name by plain concatenation, so it needs a trailing
        /// separator to name a file inside that folder.
        /// </summary>
        string FilePaht = string.Empty;
        public OutTempForm(string filePath)
        {
            this.InitializeComponent();
            this.FilePaht = filePath;
            Fun.SetRangFrm(this, true);
            UConut.ElementObject.SelSkin = SysSetInfo.SysUserSetInfo.Options.SkinStr;
            UConut.ElementObject.CurrLangStr = SysSetInfo.SysUserSetInfo.Options.LangStr;
            UConut.ElementObject.ActiveFrm = this;
            Fun.ChangLang(this, "");
            this.TitleLab.BackColor = this.OutFileLab.BackColor = this.OkBtn.BackColor = this.CancelBtn.BackColor = Color.Transparent;
            this.TitleLab.Parent = this.OutFileLab.Parent = this.OkBtn.Parent = this.CancelBtn.Parent = this.MainImage;
        }
        #region 按钮点击
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // On either error DialogResult stays unset, so the dialog remains open with focus back
            // in the name box. A name made only of spaces is not empty and passes this check.
            if (this.FileNameBox.Text == "")
            {
                MsgBox.Show("Error", "\r\n\r\n\r\n\r\nYou must type afile name.", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
                this.FileNameBox.Focus();
            }
            else
            {
                // With a folder prefix ending in a separator and the name a, the path checked is
                // that folder followed by a.xml.
                if (!File.Exists(this.FilePaht + this.FileNameBox.Text + ".xml"))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else
                {
                    MsgBox.Show("Error", "\r\nA template with the name you specified \nalready exists. \nSpecify a different template name.", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
                    this.FileNameBox.Focus();
                }
            }

        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion

        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                UConut.ReleaseCapture();
                // Same drag technique as in NewTemplateForm: the window manager moves the form
                // while the left button is held.
                UConut.SendMessage(base.Handle, 0x112, 0xf012, 0);
            }
        }
    }
}
