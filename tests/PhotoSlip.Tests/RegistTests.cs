/*
 * Exercises the registration window on its own, after App.Start has set up the program state for
 * each test. Each test drives the Register, Buy Now or Free Trial button through its private click
 * handler. It checks, in turn, the messages shown, the link handed to the browser log, and the
 * main window that follows.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SkReg;
using Xunit;

namespace PhotoSlip.Tests
{
    public class RegistTests
    {
        public RegistTests()
        {
            App.Start();
        }

        [Fact]
        public void RegisterAsksForTheEmailAndCodeAndTheLicenceIsRefused()
        {
            using (Regist regist = new Regist())
            {
                Action register = () => App.Call(regist, "Register_Btn_Click", null, EventArgs.Empty);
                // The handler checks the email first and then the code, and shows one message per
                // click.
                Assert.Equal("Enter your License Email.", App.MessageOf(register));
                App.Field<TextBox>(regist, "txtLicensedMail").Text = "someone@example.com";
                Assert.Equal("Enter your License code.", App.MessageOf(register));
                App.Field<TextBox>(regist, "txtRegistrationCode").Text = "ABCD-1234";
                Assert.Equal("Register failure.", App.MessageOf(register));
            }
            // A refused code leaves the registration state at 1 and stores no licence value under
            // the current user's key.
            Assert.Equal(1, ReleaseInfo.IsRegist);
            Assert.Equal("", new RegistryKeys("CURRENT_USER").GetRegVal(ReleaseInfo.KeyPath, ReleaseInfo.KeyName_License, ""));
        }

        [Fact]
        public void BuyNowSendsThePurchaseLinkToTheBrowser()
        {
            File.Delete(App.BrowserLog);
            using (Regist regist = new Regist())
            {
                App.Call(regist, "BuyNow_Btn_Click", null, EventArgs.Empty);
            }
            // The log may appear after the handler returns, so the test polls up to 100 times at
            // 50 ms, about five seconds.
            for (int i = 0; i < 100 && !File.Exists(App.BrowserLog); i++)
                Thread.Sleep(50);
            Assert.StartsWith("https://www.regnow.com/checkout/cart/new/17294-205?linkid=is-sw-205-110_briledexcom_", File.ReadAllText(App.BrowserLog));
        }

        [Fact]
        public void FreeTrialOpensTheMainWindowAndClosingItEndsTheProgram()
        {
            string title = null;
            bool registVisible = true;
            Regist regist = new Regist();
            App.WhenShown<Regist>(r => App.Call(r, "FreeTrail_Btn_Click", null, EventArgs.Empty));
            App.WhenShown<FormMain>(main =>
            {
                title = main.Text;
                registVisible = regist.Visible;
                main.Close();
            });
            // Application.Run returns only when its message loop ends, which the test expects once
            // the main window is closed.
            Application.Run(regist);
            Assert.Equal("Flash Gallery Maker Trial Version", title);
            Assert.False(registVisible);
            regist.Dispose();
        }
    }
}
