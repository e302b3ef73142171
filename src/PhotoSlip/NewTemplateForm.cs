/*
 * Borderless dialog that asks for a new template's width and height, with 750 by 540 as defaults,
 * and hands them back through NewWidth and NewHeight when OK is pressed. While GeometricCheck is
 * checked, editing either box rewrites the other to keep the 750:540 ratio, and two flags stop the
 * resulting change events from bouncing back. The form fades in on restore through a timer and can
 * be dragged by its background picture, onto which the labels and buttons are reparented.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip
{
    public class NewTemplateForm : Form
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
            this.WidthLab = new Label();
            this.CancelBtn = new PhotoSlip.CustContrls.NewButton();
            this.OkBtn = new PhotoSlip.CustContrls.NewButton();
            this.TitleLab = new Label();
            this.MainImage = new PictureBox();
            this.StartTimer = new Timer(this.components);
            this.HeightBox = new NumericUpDown();
            this.WidthBox = new NumericUpDown();
            this.GeometricCheck = new PhotoSlip.CustContrls.NewCheckButton(this.components);
            this.HeightLab = new Label();
            ((ISupportInitialize) this.MainImage).BeginInit();
            ((ISupportInitialize) this.HeightBox).BeginInit();
            ((ISupportInitialize) this.WidthBox).BeginInit();
            base.SuspendLayout();
            this.WidthLab.AutoSize = true;
            this.WidthLab.BackColor = Color.Transparent;
            this.WidthLab.Location = new Point(0x30, 0x4e);
            this.WidthLab.Name = "WidthLab";
            this.WidthLab.Size = new Size(0x4d, 12);
            this.WidthLab.TabIndex = 0x16;
            this.WidthLab.Text = "Slide Design";
            this.CancelBtn.BackColor = Color.Red;
            this.CancelBtn.Location = new Point(0xe3, 0xc3);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(0x4b, 0x15);
            this.CancelBtn.TabIndex = 0x15;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.OkBtn.BackColor = Color.Red;
            this.OkBtn.Location = new Point(130, 0xc3);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(0x4b, 0x15);
            this.OkBtn.TabIndex = 20;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = Color.Transparent;
            this.TitleLab.Location = new Point(0x30, 0x1d);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new Size(0x2f, 12);
            this.TitleLab.TabIndex = 0x13;
            this.TitleLab.Text = "NewTemp";
            this.MainImage.Location = new Point(0xba, 0x83);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new Size(0x45, 0x31);
            this.MainImage.TabIndex = 0x12;
            this.MainImage.TabStop = false;
            this.MainImage.MouseDown += new MouseEventHandler(this.MainImage_MouseDown);
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new EventHandler(this.StartTimer_Tick);
            this.HeightBox.BorderStyle = BorderStyle.None;
            this.HeightBox.Location = new Point(0x91, 100);
            NumericUpDown HeightBox = this.HeightBox;
            int[] bits = new int[4];
            bits[0] = 0x2328;
            HeightBox.Maximum = new decimal(bits);
            this.HeightBox.Name = "HeightBox";
            this.HeightBox.Size = new Size(0x54, 0x11);
            this.HeightBox.TabIndex = 0x2e;
            this.HeightBox.ValueChanged += new EventHandler(this.HeightBox_ValueChanged);
            this.WidthBox.BorderStyle = BorderStyle.None;
            this.WidthBox.Location = new Point(0x91, 0x4f);
            NumericUpDown WidthBox = this.WidthBox;
            int[] numArray2 = new int[4];
            numArray2[0] = 0x2328;
            WidthBox.Maximum = new decimal(numArray2);
            this.WidthBox.Name = "WidthBox";
            this.WidthBox.Size = new Size(0x54, 0x11);
            this.WidthBox.TabIndex = 0x2d;
            this.WidthBox.ValueChanged += new EventHandler(this.WidthBox_ValueChanged);
            this.GeometricCheck.AutoSize = true;
            this.GeometricCheck.Checked = true;
            this.GeometricCheck.CheckState = CheckState.Checked;
            this.GeometricCheck.FlatStyle = FlatStyle.Flat;
            this.GeometricCheck.Location = new Point(0xf5, 100);
            this.GeometricCheck.Name = "GeometricCheck";
            this.GeometricCheck.NoBtnDisabled = null;
            this.GeometricCheck.NoBtnMouseDown = null;
            this.GeometricCheck.NoBtnMouseOn = null;
            this.GeometricCheck.NoBtnNormal = null;
            this.GeometricCheck.Size = new Size(0x69, 0x10);
            this.GeometricCheck.TabIndex = 0x2c;
            this.GeometricCheck.Text = "GeometricCheck";
            this.GeometricCheck.UseVisualStyleBackColor = true;
            this.GeometricCheck.YesBtnDisabled = null;
            this.GeometricCheck.YesBtnMouseDown = null;
            this.GeometricCheck.YesBtnMouseOn = null;
            this.GeometricCheck.YesBtnNormal = null;
            this.HeightLab.AutoSize = true;
            this.HeightLab.BackColor = Color.Transparent;
            this.HeightLab.Location = new Point(0x30, 0x63);
            this.HeightLab.Name = "HeightLab";
            this.HeightLab.Size = new Size(0x4d, 12);
            this.HeightLab.TabIndex = 0x2f;
            this.HeightLab.Text = "Slide Design";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x15e, 0xf5);
            base.Controls.Add(this.HeightLab);
            base.Controls.Add(this.HeightBox);
            base.Controls.Add(this.WidthBox);
            base.Controls.Add(this.GeometricCheck);
            base.Controls.Add(this.WidthLab);
            base.Controls.Add(this.CancelBtn);
            base.Controls.Add(this.OkBtn);
            base.Controls.Add(this.TitleLab);
            base.Controls.Add(this.MainImage);
            this.FormBorderStyle = FormBorderStyle.None;
            base.Name = "NewTemplateForm";
            base.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "NewTemplateForm";
            ((ISupportInitialize) this.MainImage).EndInit();
            ((ISupportInitialize) this.HeightBox).EndInit();
            ((ISupportInitialize) this.WidthBox).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

				public int NewWidth { get; set; }
				public int NewHeight { get; set; }

        /// <summary>
        /// Handles WM_SIZE (5) here instead of passing it on. A restore (WParam 0) starts the
        /// fade-in timer, a minimize (WParam 1) makes the form fully transparent, and any other
        /// WM_SIZE kind is swallowed.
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
        /// Each tick adds 0.5 opacity, so starting from 0 the form is opaque after two ticks, and
        /// the timer then stops itself.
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
        private Label WidthLab;
        private PhotoSlip.CustContrls.NewButton CancelBtn;
        private PhotoSlip.CustContrls.NewButton OkBtn;
        private Label TitleLab;
        private PictureBox MainImage;
        private Timer StartTimer;
        private NumericUpDown HeightBox;
        private NumericUpDown WidthBox;
        private PhotoSlip.CustContrls.NewCheckButton GeometricCheck;
        private Label HeightLab;
        #endregion
        public NewTemplateForm()
        {
            this.InitializeComponent();
            Fun.SetRangFrm(this, true);
            UConut.ElementObject.SelSkin = SysSetInfo.SysUserSetInfo.Options.SkinStr;
            UConut.ElementObject.CurrLangStr = SysSetInfo.SysUserSetInfo.Options.LangStr;
            UConut.ElementObject.ActiveFrm = this;
            Fun.ChangLang(this, "");
            //设置默认值
            this.HeightBox.Value = 540;
            this.WidthBox.Value = 750;
            this.HeightLab.BackColor = this.TitleLab.BackColor = WidthLab.BackColor = this.GeometricCheck.BackColor =
                this.OkBtn.BackColor = this.CancelBtn.BackColor = Color.Transparent;
            // The transparent backs only let the picture show through once these controls are
            // children of MainImage.
            this.HeightLab.Parent = this.TitleLab.Parent = this.WidthLab.Parent = this.GeometricCheck.Parent = this.OkBtn.Parent = this.CancelBtn.Parent = this.MainImage;
        }

        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and sending WM_SYSCOMMAND with a move-by-caption command lets
                // the borderless form be dragged by its picture.
                UConut.ReleaseCapture();
                UConut.SendMessage(base.Handle, 0x112, 0xf012, 0);
            }
        }
        #region 其他方法
        /// <summary>
        /// Each flag is set while its handler writes the other box, so that box's handler sees the
        /// flag and does not write back.
        /// </summary>
        private bool IsWidthChang = false;
        private bool IsHeightChang = false;
        #region 按比例相关
        private void WidthBox_ValueChanged(object sender, EventArgs e)
        {
            if (this.GeometricCheck.Checked)
            {
                this.IsWidthChang = true;
                if (this.GeometricCheck.Checked)
                {
                    int width = (int)this.WidthBox.Value;
                    int height = (int)this.HeightBox.Value;
                    //计算其他值
                    if (!this.IsHeightChang)
                    {
                        // Integer math truncates: a width of 1000 gives 720, and 751 gives 540.
                        // Widths up to 9000 give at most 6480, which is within HeightBox's range.
                        this.HeightBox.Value = width * 540 / 750;
                    }
                }
                this.IsWidthChang = false;
            }
        }

        private void HeightBox_ValueChanged(object sender, EventArgs e)
        {
            if (this.GeometricCheck.Checked)
            {
                this.IsHeightChang = true;
                if (this.GeometricCheck.Checked)
                {
                    int height = (int)this.HeightBox.Value;
                    //计算其他值
                    if (!this.IsWidthChang)
                    {
                        // The result is clamped because a large height overshoots: 9000 gives
                        // 12500, which is cut to WidthBox.Maximum.
                        this.WidthBox.Value = Math.Min(height * 750 / 540, (int)this.WidthBox.Maximum);
                    }
                }
                this.IsHeightChang = false;
            }
        }
        #endregion

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modally shown dialog; the caller reads NewWidth and
            // NewHeight afterwards.
            this.NewWidth = (int)this.WidthBox.Value;
            this.NewHeight = (int)this.HeightBox.Value;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion



    }
}
