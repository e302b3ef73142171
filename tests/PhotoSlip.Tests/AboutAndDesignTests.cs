/*
 * Tests that drive the About window, the template export name dialog and the slideshow designer by
 * calling their private handlers through reflection, after App.Start has run the program's startup
 * once. Link clicks are checked through the log file whose path App.Start puts in IEXPLORE_LOG.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PhotoSlip.Tests
{
    public class AboutAndDesignTests
    {
        public AboutAndDesignTests()
        {
            App.Start();
        }

        [Fact]
        public void AboutShowsTheVersionAndItsLinksReachTheBrowser()
        {
            // Deleting the log first means only this test's launches are read.
            File.Delete(App.BrowserLog);
            using (About about = new About())
            {
                Assert.Equal("Version:1.1.0 Build: 11/04/14", App.Field<Label>(about, "VersionLable").Text);
                App.Call(about, "SupportUrl_Click", null, EventArgs.Empty);
                App.Call(about, "HomePageUrl_Click", null, EventArgs.Empty);
            }
            // Polls up to 100 times at 50 ms each, about 5 seconds, until both launches have been
            // logged.
            for (int i = 0; i < 100 && (!File.Exists(App.BrowserLog) || File.ReadAllLines(App.BrowserLog).Length < 2); i++)
                Thread.Sleep(50);
            // Lines are sorted, so the order in which the launches finish does not matter.
            Assert.Equal(new[] { "http://www.vendor.example/flash-gallery-maker/#from=is-sw-205-110_briledexcom", "http://www.vendor.example/support/#from=is-sw-205-110_briledexcom" },
                File.ReadAllLines(App.BrowserLog).OrderBy(line => line));
        }

        [Fact]
        public void TheExportNameDialogRefusesAnEmptyAndAnExistingName()
        {
            string folder = Fun.TemplateRList[2].templetPath + "\\";
            // Creates a template file whose name the dialog must refuse.
            File.WriteAllText(folder + "Existing.xml", "<slideshow width=\"750\" height=\"540\" />");
            using (OutTempForm form = new OutTempForm(folder))
            {
                Action ok = () => App.Call(form, "OkBtn_Click", null, EventArgs.Empty);
                Assert.Equal("You must type afile name.", App.MessageOf(ok));
                form.FileNameBox.Text = "Existing";
                Assert.StartsWith("A template with the name you specified", App.MessageOf(ok));
                // None means the refusal kept the form open.
                Assert.Equal(DialogResult.None, form.DialogResult);
                form.FileNameBox.Text = "Brand new";
                ok();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            File.Delete(folder + "Existing.xml");
        }

        [Fact]
        public void NewAsksTheTemplateSizeWithItsRatioKept()
        {
            using (SlideDesignForm design = new SlideDesignForm())
            {
                // Registered before the call, because NewXmlBtn_Click shows the size dialog
                // modally and the timer fires inside that dialog's loop.
                App.WhenShown<NewTemplateForm>(size =>
                {
                    App.Field<NumericUpDown>(size, "WidthBox").Value = 1000;
                    App.Call(size, "OkBtn_Click", null, EventArgs.Empty);
                });
                // With no browser engine the editor page has no Document; New, Preview and Open leave it be.
                App.Call(design, "NewXmlBtn_Click", null, EventArgs.Empty);
                Assert.Equal(1000, App.Field<int>(design, "Twidth"));
                // Width 1000 giving height 720 keeps a height of 0.72 of the width, as 750 by 540
                // has.
                Assert.Equal(720, App.Field<int>(design, "Theight"));
                App.Call(design, "PreviewBtn_Click", null, EventArgs.Empty);
                // Registered before OpenFileBtn_Click so the file dialog is answered with Cancel
                // once it shows.
                App.WhenDialogShown(dialog => dialog.DialogResult = DialogResult.Cancel);
                App.Call(design, "OpenFileBtn_Click", null, EventArgs.Empty);
            }
        }
    }
}
