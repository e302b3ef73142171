/*
 * Tests of the photo editor. Each builds three gradient JPEGs (landscape, portrait, landscape),
 * puts them in Fun.FileInforList with their temp pictures written, and then opens FormEdit
 * modally. The editor is driven from a timer through App.WhenShown, calling private handlers and
 * control events by reflection. Edit catches any failure inside the dialog, always presses OK and
 * rethrows after the dialog closes, so a failed check cannot leave the modal loop waiting. The
 * effect test renders through ThreadBmp directly, without the editor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoSlip.CustContrls;
using PhotoSlip.CustContrls.Crop;
using PhotoSlip.CustContrls.EffectView;
using PhotoSlip.CustContrls.HListView;
using PhotoSlip.CustContrls.TranView;
using PhotoSlip.Public;
using Xunit;

namespace PhotoSlip.Tests
{
    /// <summary>
    /// The photo editor opened on the second of three photos (the portrait one), driven through
    /// its own handlers.
    /// </summary>
    public class FormEditTests
    {
        readonly fileInfo[] photos;

        public FormEditTests()
        {
            App.Start();
            Fun.FileInforList.Clear();
            // Index 1 is the only portrait (300 by 400), which the crop and strip tests rely on.
            photos = new[] { new fileInfo(Gradient("edit-a", 400, 300)), new fileInfo(Gradient("edit-b", 300, 400)), new fileInfo(Gradient("edit-c", 400, 300)) };
            foreach (fileInfo photo in photos)
            {
                Fun.FileInforList.Add(photo);
                // Writes each photo's temp pictures at 85 by 70, the thumbnail size FormMain uses
                // for its tiles.
                photo.SetTempBmpFile(new Size(85, 70));
            }
        }

        static string Gradient(string name, int width, int height)
        {
            Directory.CreateDirectory(Photos.Folder);
            string path = Path.Combine(Photos.Folder, name + ".jpg");
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.Navy, Color.Orange, 45f))
            {
                g.FillRectangle(brush, 0, 0, width, height);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>
        /// Opens the editor on photo, runs drive on it and presses OK; a failure in drive is
        /// thrown after the editor has closed.
        /// </summary>
        static DialogResult Edit(fileInfo photo, Action<FormEdit> drive)
        {
            Exception failure = null;
            App.WhenShown<FormEdit>(form =>
            {
                try
                {
                    // Exceptions are caught so OK is still pressed and ShowDialog returns.
                    drive(form);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                // OK is clicked through the button's protected OnClick, the same path as a real
                // click.
                App.Call(App.Field<NewButton>(form, "OkBtn"), "OnClick", EventArgs.Empty);
            });
            DialogResult result;
            // Opened with no tile list, so the editor works from Fun.FileInforList.
            using (FormEdit form = new FormEdit(photo, null))
            {
                result = form.ShowDialog();
            }
            if (failure != null)
                throw failure;
            return result;
        }

        /// <summary>
        /// Drags the crop frame's right edge, as painted, half way to the left.
        /// </summary>
        static void DragRightEdge(CropEdit crop)
        {
            // Refresh forces a paint, so TempMoveRect holds the frame as it is drawn now.
            crop.Refresh();
            Rectangle frame = crop.TempMoveRect;
            // Grabs a point 3 pixels inside the right edge, just below its middle.
            Point handle = new Point(frame.Right - 3, frame.Top + frame.Height / 2 + 3);
            // Hovers over the point before pressing, as a real mouse would.
            App.Call(crop, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, handle.X, handle.Y, 0));
            App.Call(crop, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, handle.X, handle.Y, 0));
            // Moves left by half the frame's width in control pixels.
            App.Call(crop, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, handle.X - frame.Width / 2, handle.Y, 0));
            App.Call(crop, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, handle.X - frame.Width / 2, handle.Y, 0));
        }

        static void Click(Control control)
        {
            // A left press at (10, 10) inside the control stands for a click.
            App.Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        }

        [Fact]
        public void CropApplySetsTheSelectionInPicturePixels()
        {
            fileInfo photo = photos[1];
            Size strip = Size.Empty;
            DialogResult result = Edit(photo, form =>
            {
                DragRightEdge(App.Field<CropEdit>(form, "cropEdit1"));
                App.Call(App.Field<NewButton>(form, "ApplyBtn"), "OnClick", EventArgs.Empty);
                strip = App.Field<HListView>(form, "hListView1").PaneList[1].ThumImage.Size;
            });
            Assert.Equal(DialogResult.OK, result);
            // Dragging the 300 by 400 portrait's right edge half way, in scaled preview pixels,
            // gives a crop 150 wide in picture pixels.
            Assert.Equal(new Rectangle(0, 0, 150, 400), photo.PicSelRect);
            // The strip thumbnail follows the 150 by 400 crop: its width is less than half its
            // height.
            Assert.True(strip.Width * 2 < strip.Height);
        }

        [Fact]
        public void CropResetRestoresTheWholeLandscapePicture()
        {
            fileInfo photo = photos[2];
            Edit(photos[1], form =>
            {
                // Clicking the third tile switches the cropper from the opened portrait to
                // photos[2].
                Click(App.Field<HListView>(form, "hListView1").PaneList[2]);
                CropEdit crop = App.Field<CropEdit>(form, "cropEdit1");
                Assert.Same(photo, crop.FileInforObj);
                DragRightEdge(crop);
                App.Call(App.Field<NewButton>(form, "ResetBtn"), "OnClick", EventArgs.Empty);
            });
            // Reset puts back the whole 400 by 300 picture, undoing the drag.
            Assert.Equal(new Rectangle(0, 0, 400, 300), photo.PicSelRect);
        }

        [Fact]
        public void EffectChoiceChangesTheCropperAndTheStrip()
        {
            fileInfo photo = photos[1];
            Edit(photo, form =>
            {
                CropEdit crop = App.Field<CropEdit>(form, "cropEdit1");
                HlistItem item = App.Field<HListView>(form, "hListView1").PaneList[1];
                // Pixel (5, 5) of the cropper and of the strip tile is sampled before the effect
                // is chosen.
                Color cropper = crop.Thumimage.GetPixel(5, 5), strip = item.ThumImage.GetPixel(5, 5);
                App.Call(App.Field<NewButton>(form, "EffectBtn"), "OnClick", EventArgs.Empty);
                Click(App.Field<EffectView>(form, "EffectView").EffItemList[1]);
                Assert.NotEqual(cropper, crop.Thumimage.GetPixel(5, 5));
                Color gray = item.ThumImage.GetPixel(5, 5);
                Assert.NotEqual(strip, gray);
                // Equal R, G and B shows that effect 1 turned the strip tile gray.
                Assert.True(gray.R == gray.G && gray.G == gray.B);
            });
            // The choice is stored on the photo.
            Assert.Equal(1, photo.PicEffect);
        }

        [Fact]
        public void TransitionChoiceSetsTheTransitionAndWritesThePreview()
        {
            fileInfo photo = photos[1];
            string[] preview = { "effect.swf", "prev.jpg", "next.jpg" };
            Edit(photo, form =>
            {
                TranItem[] items = App.Field<Tranview>(form, "TranView").Controls.Cast<TranItem>().ToArray();
                // The tile selected on opening matches the photo's transition, which the fileInfo
                // constructor sets to the first key.
                Assert.Equal(photo.Transition, items.Single(item => item.IsSelected).TranName);
                // The preview files are deleted, so finding them afterwards proves this click
                // wrote them.
                foreach (string file in preview)
                    File.Delete(SysSetInfo.SysUserSetInfo.PreviewImagePath + "\\" + file);
                Click(items.Last());
                Assert.NotNull(App.Field<HListView>(form, "hListView1").PaneList[1].tempPicBox.Image);
            });
            // The last tile stands for the last key of Fun.TranDictList.
            Assert.Equal(Fun.TranDictList.Keys.Last(), photo.Transition);
            Assert.All(preview, file => Assert.True(File.Exists(SysSetInfo.SysUserSetInfo.PreviewImagePath + "\\" + file)));
            using (Bitmap next = new Bitmap(SysSetInfo.SysUserSetInfo.PreviewImagePath + "\\next.jpg"))
            {
                Color margin = next.GetPixel(0, 0);
                // The corner of next.jpg is near white, with every channel above 240, a colour the
                // navy-to-orange gradient photos do not contain.
                Assert.True(margin.R > 240 && margin.G > 240 && margin.B > 240);
            }
        }

        [Fact]
        public void TheStripsLeftArrowStopsAtTheStart()
        {
            // Three more photos make six, enough for the strip to scroll.
            foreach (string name in new[] { "edit-d", "edit-e", "edit-f" })
            {
                fileInfo photo = new fileInfo(Gradient(name, 400, 300));
                Fun.FileInforList.Add(photo);
                photo.SetTempBmpFile(new Size(85, 70));
            }
            int value = -1;
            Edit(photos[0], form =>
            {
                // Waits until the editor's timer1 turns itself off before reading the strip.
                while (App.Field<Timer>(form, "timer1").Enabled)
                    Application.DoEvents();
                HListView strip = App.Field<HListView>(form, "hListView1");
                Assert.Equal(6, strip.PaneList.Count);
                // Starts 5 pixels in, so one left step ends at 0 rather than below it.
                strip.HorizontalScroll.Value = 5;
                App.Call(App.Field<NewButton>(form, "MoveLeftBtn"), "OnClick", EventArgs.Empty);
                value = strip.HorizontalScroll.Value;
            });
            Assert.Equal(0, value);
        }

        [Fact]
        public void EachEffectGivesAPictureComputedFromTheInput()
        {
            ThreadBmp render = new ThreadBmp(photos[0]);
            using (Bitmap plain = render.GetImage(false, false, 0))
            {
                // Effects 1 to 7 are each compared with the plain rendering of the same 400 by 300
                // photo.
                for (int effect = 1; effect <= 7; effect++)
                {
                    using (Bitmap picture = render.GetImage(false, false, effect))
                    {
                        Assert.Equal(plain.Size, picture.Size);
                        int changed = 0;
                        // Every 4th pixel in each direction gives 100 by 75, or 7500 samples, of
                        // which more than 100 must differ.
                        for (int y = 0; y < plain.Height; y += 4)
                            for (int x = 0; x < plain.Width; x += 4)
                                if (plain.GetPixel(x, y) != picture.GetPixel(x, y))
                                    changed++;
                        Assert.True(changed > 100, "effect " + effect + " changed " + changed);
                    }
                }
            }
        }
    }
}
