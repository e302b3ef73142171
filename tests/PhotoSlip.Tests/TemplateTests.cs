/*
 * Tests the template gallery and the template settings window on a main window holding one small
 * photo. Helpers open a template's settings as a user would and click check boxes with paint calls
 * between steps. They also answer the colour dialog and read values back from the cfg.xml the
 * window writes into the preview folder. Each change is expected to rewrite that file at once.
 * Tests that change an entry write the original back, or expect Cancel to restore it, so the
 * shared template list stays the same for other tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using duolaimi.Controls;
using PhotoSlip.CustContrls;
using PhotoSlip.CustContrls.ColorCustomice;
using PhotoSlip.CustContrls.WebListView;
using Xunit;

namespace PhotoSlip.Tests
{
    public class TemplateTests : MainWindowFixture
    {
        readonly string preview;

        public TemplateTests()
        {
            // The settings window builds its preview here; the photo added next gives it a slide
            // to copy.
            preview = SysSetInfo.SysUserSetInfo.AppDataPathStr + "TempPreview";
            main.AddPhotos(new[] { Photos.Make("template", 64, 48) });
            Application.DoEvents();
        }

        WebItem[] Tiles()
        {
            return App.Field<WebListView>(main, "Gallery").Controls.OfType<WebItem>().ToArray();
        }

        /// <summary>
        /// Opens the entry's settings from its gallery tile, as the user does: hovers the tile
        /// and clicks what lies at the centre of its setup button. Runs steps on the settings
        /// window once it shows; steps end by closing it.
        /// </summary>
        void Settings(IntPtr entry, Action<FormTemplate> steps)
        {
            // Relies on tiles following the order of Fun.CustomDictList, which the first test
            // checks.
            WebItem tile = Tiles()[Fun.CustomDictList.IndexOf(entry)];
            // Hovering comes first because the hit test below skips invisible children, so it
            // finds the setup button only once it is shown.
            App.Call(tile, "OnMouseEnter", EventArgs.Empty);
            Control hit = tile.GetChildAtPoint(tile.SteupBtn.Location + new Size(tile.SteupBtn.Width / 2, tile.SteupBtn.Height / 2), GetChildAtPointSkip.Invisible);
            Assert.Same(tile.SteupBtn, hit);
            // Registered before the click because the settings window opens modally.
            App.WhenShown<FormTemplate>(steps);
            App.Call(hit, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Points at the check box and clicks it, painting it while the pointer is over it.
        /// </summary>
        static void Click(NewCheckButton check)
        {
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);
            using (Bitmap bitmap = new Bitmap(check.Width, check.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                App.Call(check, "OnMouseEnter", EventArgs.Empty);
                App.Call(check, "OnMouseDown", press);
                // Paints once while pressed and once after release, so drawing in both states
                // runs.
                App.Call(check, "OnPaint", new PaintEventArgs(g, check.ClientRectangle));
                check.Capture = true; // a pressed button holds the pointer till it is released
                App.Call(check, "OnMouseUp", press);
                App.Call(check, "OnPaint", new PaintEventArgs(g, check.ClientRectangle));
            }
        }

        static string Cfg(string preview, string name)
        {
            // First throws if no element has that name, so a missing setting fails the test.
            return XElement.Load(preview + "\\cfg.xml").Elements().First(e => (string)e.Attribute("name") == name).Attribute("value").Value;
        }

        /// <summary>
        /// Answers the next colour dialog with the colour and OK.
        /// </summary>
        static void ChooseColor(Color color)
        {
            App.WhenDialogShown(dialog =>
            {
                App.Field<ColorDialog>(dialog, "owner").Color = color;
                dialog.DialogResult = DialogResult.OK;
            });
        }

        [Fact]
        public void GalleryListsEveryTemplateAndAClickSelectsIt()
        {
            WebItem[] tiles = Tiles();
            Assert.Equal(Fun.CustomDictList.Select(entry => Entry(entry).CustomName), tiles.Select(tile => tile.Title));
            // Distinct bounds mean no two tiles sit at the same place.
            Assert.Equal(tiles.Length, tiles.Select(tile => tile.Bounds).Distinct().Count());
            Assert.True(tiles[0].IsSelected);

            Point centre = new Point(tiles[1].Width / 2, tiles[1].Height / 2);
            // No visible child covers the centre, so the mouse-down reaches the tile itself.
            Assert.Null(tiles[1].GetChildAtPoint(centre, GetChildAtPointSkip.Invisible));
            App.Call(tiles[1], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
            Assert.Equal(Fun.CustomDictList[1], Fun.CustomInforSelected);
            Assert.Equal(new[] { false, true, false }, tiles.Select(tile => tile.IsSelected));
        }

        [Fact]
        public void SetupButtonSelectsItsTemplateAndOpensItsSettingsOnAPreview()
        {
            IntPtr opened = IntPtr.Zero;
            Settings(Fun.CustomDictList.Last(), form =>
            {
                opened = App.Field<IntPtr>(form, "TempInforObjP");
                form.Close();
            });
            Assert.Equal(Fun.CustomDictList.Last(), opened);
            Assert.Equal(Fun.CustomDictList.Last(), Fun.CustomInforSelected);
            // Opening settings wrote the preview, including the first slide made from the
            // constructor's photo.
            Assert.True(File.Exists(preview + "\\asset\\slides\\Pic1.jpg"));
        }

        [Fact]
        public void SettingsRewriteThePreviewOnEachChangeAndOkKeepsThem()
        {
            IntPtr entry = Fun.CustomDictList[0];
            Fun.CustomInfor original = Entry(entry);
            bool repeatShown = true, barReachable = false;
            string[] cfg = new string[4];
            Settings(entry, form =>
            {
                repeatShown = App.Field<NewCheckButton>(form, "RepeatCheck").Visible;
                App.Field<NewCheckButton>(form, "AutoCheck").Checked = false;
                cfg[0] = Cfg(preview, "musicAutoPlay");
                Click(App.Field<NewCheckButton>(form, "LoopCheck"));
                cfg[1] = Cfg(preview, "musicPlayType");
                ChooseColor(Color.FromArgb(0x12, 0x34, 0x56));
                App.Field<ColorCustomice>(form, "BackColorBtn").PerformClick();
                cfg[2] = Cfg(preview, "bgColor");
                TrackBarPic bar = App.Field<TrackBarPic>(form, "TrackBar");
                // Checks that no sibling covers the track bar one pixel inside its corner.
                barReachable = bar == bar.Parent.GetChildAtPoint(bar.Location + new Size(1, 1));
                // Pressing and releasing at x = 0 gives the lowest value, 1, which cfg.xml holds
                // as 0.01, a hundredth of the entry value.
                App.Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 10, 0));
                App.Call(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 10, 0));
                cfg[3] = Cfg(preview, "bgAlpha");
                App.Call(form, "OkBtn_Click", null, EventArgs.Empty);
            });
            Fun.CustomInfor kept = Entry(entry);
            // Written back before the asserts, so a failing assert still leaves the shared entry
            // unchanged.
            Marshal.StructureToPtr(original, entry, true);
            Assert.False(repeatShown);
            Assert.True(barReachable);
            // Unchecking AutoCheck gives false, the loop click gives listplay, and the chosen
            // colour is written as hex.
            Assert.Equal(new[] { "false", "listplay", "0x123456", "0.01" }, cfg);
            Assert.False(kept.UsetInfor.musicAutoPlay);
            Assert.False(kept.UsetInfor.musicPlayType);
            Assert.Equal(0x123456, kept.UsetInfor.bgColor.ToArgb() & 0xFFFFFF);
            Assert.Equal(1, kept.UsetInfor.bgAlpha);
        }

        [Theory]
        [InlineData("CancelBtn_Click")]
        [InlineData("ExitBtn_Click")]
        public void SettingsCancelRestoresTheEntry(string close)
        {
            IntPtr entry = Fun.CustomDictList[1];
            Fun.CustomInfor original = Entry(entry);
            int changedAlpha = 0;
            Settings(entry, form =>
            {
                App.Field<NewCheckButton>(form, "AutoCheck").Checked = !original.UsetInfor.musicAutoPlay;
                // Passing 30 to the track bar handler stores 30 in the entry at once, before the
                // window closes.
                App.Call(form, "TrackBar_TrackMouseUp", 30);
                changedAlpha = Entry(entry).UsetInfor.bgAlpha;
                App.Call(form, close, null, EventArgs.Empty);
            });
            // Whichever button closes the window, the entry must hold its original values again.
            Fun.CustomInfor restored = Entry(entry);
            Assert.Equal(30, changedAlpha);
            Assert.Equal(original.UsetInfor.musicAutoPlay, restored.UsetInfor.musicAutoPlay);
            Assert.Equal(original.UsetInfor.bgAlpha, restored.UsetInfor.bgAlpha);
            Assert.Equal(original.CustomName, restored.CustomName);
        }
    }
}
