/*
 * A borderless About dialog that shows version, support and product-page text from ReleaseInfo and
 * opens those pages on click. The constructor builds the designer controls, moves them onto
 * pic_main, then fills in their text. Minimizing hides the form by zeroing its opacity; restoring
 * starts StartTimer, whose first tick sets opacity back to 1 and stops the timer.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRM.FaceManager;
using Microsoft.Win32;
using System.Diagnostics;
using PhotoSlip.CustContrls;

namespace PhotoSlip
{
    public partial class About : FormBase
    {
        protected override void DefWndProc(ref Message m)
        {
            // 0x0005 is WM_SIZE; it is handled here and never passed to the base, while every
            // other message is.
            if (m.Msg == 0x0005)
            {
                IntPtr wParam = m.WParam;
                switch (wParam.ToInt32())
                {
                    case UConut.SIZE_RESTORED:
                        // Opacity comes back on the next timer tick rather than at once.
                        this.StartTimer.Enabled = true;
                        break;
                    case UConut.SIZE_MINIMIZED:
                        this.Opacity = 0;
                        break;
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            this.Opacity = 1;
            StartTimer.Stop();
        }

        public About()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because the controls it reparents are created
            // there.
            this.SetControlParent();
            FaceOption.LoadFaceForControl(this);

            this.Icon = Icon.FromHandle(UConut.ExtractIcon(0, Application.ExecutablePath, 0));

            this.VersionLable.Text = "Version:" + ReleaseInfo.Version + " Build: " + ReleaseInfo.DevelopMentTime;
            this.SupportUrl.Text = ReleaseInfo.SupportURL;
            this.HomePageUrl.Text = ReleaseInfo.ProductPage;
        }

        private void SetControlParent()
        {
            this.ExitBtn.Parent = pic_main;
            this.TitleLab.Parent = pic_main;
            this.SupportUrl.Parent = pic_main;
            this.HomePageUrl.Parent = pic_main;
            this.VersionLable.Parent = pic_main;
            this.MessageLab.Parent = pic_main;
        }

        private void SupportUrl_Click(object sender, EventArgs e)
        {
            // Launches Internet Explorer with the support URL plus a "#from=" fragment carrying
            // LinkID.
            Process.Start("Iexplore.exe", ReleaseInfo.SupportURL+ "#from=" + ReleaseInfo.LinkID);
        }

        private void HomePageUrl_Click(object sender, EventArgs e)
        {
            Process.Start("Iexplore.exe", ReleaseInfo.ProductPage + "#from=" + ReleaseInfo.LinkID);
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FAboutForm_Load(object sender, EventArgs e)
        {
        }

        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and then sending SC_MOVE | HTCAPTION lets the left mouse
                // button drag the borderless form.
                UConut.ReleaseCapture();
                UConut.SendMessage(this.Handle, UConut.WM_SYSCOMMAND, UConut.SC_MOVE | UConut.HTCAPTION, 0);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }
    }
}
