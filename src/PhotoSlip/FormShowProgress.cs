/*
 * Shows a borderless progress window for a batch of files. The constructor sets the title and the
 * bar maximum from its arguments, then starts a timer that copies PhotoSlip.Fun.LoadFileName and
 * LoadCount into the label and bar; other code updates those values while the work runs. Window
 * messages drive the rest: message 5 with WParam 0 fades the form in, and WM_FINISHONE closes it
 * with a result. Dragging with the left button moves the window.
 */
using System;
using System.Windows.Forms;

namespace PhotoSlip
{
    public partial class FormShowProgress : PhotoSlip.CustContrls.FormBase
    {
        /// <summary>
        /// Custom message number that DefWndProc handles; its WParam selects the close result.
        /// </summary>
        public const int WM_FINISHONE = 1130;
        public FormShowProgress(string titleText , int fileCount , bool temp = false)
        {
            InitializeComponent();

            // Makes the labels and the bar children of pic_main, so their transparent backgrounds
            // show its image rather than the form's.
            SetControlParent();
            DRM.FaceManager.FaceOption.LoadFaceForControl(this);

            TitleText = titleText; FileCount = fileCount;
            Title_Label.Text = TitleText;
            ProcessBar1.MaxValue = FileCount;

            LoadInfo_Timer.Start();
        }
        public string TitleText = "";
        public int FileCount = 0;

        void SetControlParent()
        {
            Title_Label.Parent = pic_main;
            FileInfo_Label.Parent = pic_main;
            FileName_Label.Parent = pic_main;
            ProcessBar1.Parent = pic_main;
        }



        void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                UConut.ReleaseCapture();
                UConut.SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        /// <summary>
        /// Polls shared progress on each tick; the bar's Value is measured against MaxValue, which
        /// the constructor set to FileCount.
        /// </summary>
        private void LoadInfo_Timer_Tick(object sender, EventArgs e)
        {
            FileInfo_Label.Text = PhotoSlip.Fun.LoadFileName;
            ProcessBar1.Value = PhotoSlip.Fun.LoadCount;
        }

        private void FormShowProgress_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and then sending a move command as if on the caption lets the
                // borderless form be dragged.
                UConut.ReleaseCapture();
                UConut.SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 5:
                    switch (m.WParam.ToInt32())
                    {
                        case 0:
                            StartTimer.Enabled = true;
                            break;
                        case 1:
                            this.Opacity = 0;
                            break;
                        default:
                            break;
                    }
                    break;


                // WM_FINISHONE closes the window: WParam 0 with DialogResult.OK, which is how a
                // modal caller learns the work is done, 1 with Cancel when it failed.
                case WM_FINISHONE:
                    DialogResult = m.WParam.ToInt32() == 0 ? DialogResult.OK : DialogResult.Cancel;
                    this.Close();
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        void StartTimer_Tick(object sender, EventArgs e)
        {
            // Starting from 0, two ticks give 0.5 and then 1, and at 1 the timer turns itself off.
            this.Opacity += 0.5;
            if (this.Opacity == 1)
                (sender as Timer).Enabled = false;
        }

        private void FormShowProgress_Load(object sender, EventArgs e)
        {

        }

    }
}
