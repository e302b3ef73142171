/*
 * Implements a borderless registration dialog that offers a free trial, buying and registration.
 * The constructor moves every content control onto pic_main, applies the face settings and sets
 * the icon. Visibility is driven through opacity by a custom message: a show request starts a
 * one-shot timer that makes the form opaque. The trial, exit and successful-registration paths
 * either create a new FormMain or return to the one held in objFrequency. Registration hashes the
 * entered code with MD5, checks it natively, and on success saves the email and hash in the
 * current-user registry.
 */
using System;
using SkReg;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PhotoSlip.CustContrls;
using DRM.FaceManager;
using System.Web.Security;
using System.Diagnostics;
using PublicUntility;
using ShowMessage;

namespace PhotoSlip
{
    public partial class Regist : FormBase
    {
        public FormMain objMainForm = null;
        public Regist()
        {
            InitializeComponent();
            // In WinForms, Location is relative to the parent, so the designer coordinates become
            // offsets inside pic_main. The transparent labels and buttons then draw over pic_main
            // rather than the form.
            this.SetControlParent();
            FaceOption.LoadFaceForControl(this);
            // Replaces the icon loaded in InitializeComponent with one built from the handle
            // UConut.ExtractIcon returns for the running executable.
            Icon = Icon.FromHandle(UConut.ExtractIcon(0, Application.ExecutablePath, 0));
        }

        private void SetControlParent()
        {
            ExitBtn.Parent = pic_main;
            TitleLab.Parent = pic_main;
            OfficialVersion_Label.Parent = pic_main;
            Version1_Label.Parent = pic_main;
            Version2_Label.Parent = pic_main;
            Version3_Label.Parent = pic_main;
            LicensedEMail_Label.Parent = pic_main;
            RegistrationCode_Label.Parent = pic_main;
            FreeTrail_Btn.Parent = pic_main;
            BuyNow_Btn.Parent = pic_main;
            Register_Btn.Parent = pic_main;
            txtLicensedMail.Parent = pic_main;
            txtRegistrationCode.Parent = pic_main;
        }
        private void Regist_Load(object sender, EventArgs e)
        {

        }
        public bool isLoad = false;
        /// <summary>
        /// Message 0x05 is consumed here whatever its WParam and never reaches base.DefWndProc.
        /// Only other messages get default handling.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            int MessageType = m.Msg;
            switch (MessageType)
            {
                case 0x05:
                    {
                        IntPtr ptrMsg = m.WParam;
                        switch (ptrMsg.ToInt32())
                        {
                            case (int)UserMessage.SHOW_WINDOW:
                                // Opacity is not set directly; the 1 ms timer applies it on its
                                // next tick, after this message has been handled.
                                this.StartTimer.Enabled = true;
                                break;
                            case (int)UserMessage.CLOSE_WINDOW:
                                // The form is only made invisible; it stays open and is not
                                // hidden.
                                this.Opacity = 0;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            Opacity = 1;
            // Stopping on the first tick makes each show request raise opacity exactly once.
            StartTimer.Stop();
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // Exit behaves exactly like the free trial path; null arguments are passed because
            // that handler does not read them.
            FreeTrail_Btn_Click(null, null);
        }
        public FormMain objFrequency = null;
        private void FreeTrail_Btn_Click(object sender, EventArgs e)
        {
            // With no FormMain held, this dialog is only hidden, and a new FormMain is created and
            // shown without being stored. Otherwise the dialog closes with OK and the held
            // FormMain is refreshed and shown.
            if (objFrequency == null)
            {
                Hide();
                FormMain objMain = new FormMain();
                objMain.UpdateTitleMiddle();

                objMain.Show();
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
            objFrequency.UpdateTitleMiddle();
            objFrequency.Show();
        }

        private void BuyNow_Btn_Click(object sender, EventArgs e)
        {
            Process.Start("Iexplore.exe", PublicUntility.BuyInfo.getBuyNowUrl(ReleaseInfo.isRenow));
        }

        private void Register_Btn_Click(object sender, EventArgs e)
        {
            // The checks test the raw text, so whitespace-only input passes them and is later
            // trimmed to an empty string.
            if (string.IsNullOrEmpty(txtLicensedMail.Text))
            {
                MsgBox.Show("Information", "\r\n\r\n\r\n\r\nEnter your License Email.", MsgBtn.Confirm, MsgPicBox.Error);
                return;
            }
            if (string.IsNullOrEmpty(txtRegistrationCode.Text))
            {
                MsgBox.Show("Information", "\r\n\r\n\r\n\r\nEnter your License code.", MsgBtn.Confirm, MsgPicBox.Error);
                return;
            }
            string userName = txtLicensedMail.Text.Trim();
            // Only the lowercased hex MD5 of the trimmed code is used from here on, both for the
            // native check and for storage.
            string md5str = FormsAuthentication.HashPasswordForStoringInConfigFile(txtRegistrationCode.Text.Trim(), "MD5").ToLower();
            RegistInfo.RegistrationInfo regInfo = new RegistInfo.RegistrationInfo();
            regInfo.companyName = ReleaseInfo.RegistCompanyMD5;
            regInfo.productName = ReleaseInfo.RegistProductNameMD5;
            regInfo.userName = userName;
            regInfo.md5LicenseCode = md5str;
            int nResult = RegistInfo.NativeMethods.checkRegCode(ref regInfo);
            string errorinfo = string.Empty;
            // A result of 0 is success; any other value is treated as failure.
            if (nResult == 0)
            {
                // IsRegist is 0 after a successful registration and 1 after a failed one.
                ReleaseInfo.IsRegist = 0;
                RegistryKeys registryKeys = new RegistryKeys("CURRENT_USER");
                // The key is created before the two values are written under it.
                registryKeys.CreateRegKey(ReleaseInfo.KeyPath);
                registryKeys.SetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_Regname, userName);
                registryKeys.SetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_License, md5str);
                MsgBox.Show("Information","\r\n\r\n\r\n\r\nRegister successfully",MsgBtn.Confirm, MsgPicBox.Information);
                // Unlike the trial path, the new FormMain is stored in objFrequency. When one
                // already exists, it is retitled but not shown again here.
                if (this.objFrequency == null)
                {
                    Hide();
                    objFrequency = new FormMain();
                    objFrequency.UpdateTitleMiddle();
                    objFrequency.Show();
                    return;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
                objFrequency.UpdateTitleMiddle();
            }
            else
            {
                ReleaseInfo.IsRegist = 1;
                errorinfo = RegistInfo.NativeMethods.getErrorInfo(nResult, errorinfo, 0);
                MsgBox.Show("Information", "\r\n\r\n\r\nRegister failure.", MsgBtn.Confirm, MsgPicBox.Error);
            }
        }

        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and sending SC_DRAGMOVE lets a left-button drag move the
                // borderless window.
                UConut.ReleaseCapture();
                UConut.SendMessage(this.Handle, (int)WindowsMessage.WM_SYSCOMMAND, (int)SysCommand.SC_DRAGMOVE, 0);
            }
        }
    }
}
