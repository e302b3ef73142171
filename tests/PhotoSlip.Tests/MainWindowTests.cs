/*
 * Drives the main window through a shared fixture. Each test adds photos or music through main and
 * pumps messages with Application.DoEvents. It then calls private handlers by reflection through
 * App.Call and reads private fields through App.Field. Results are checked on the tile controls
 * and on the matching entries in Fun.FileInforList or Fun.MusicFileInforList. Modal forms and
 * dialogs are answered by callbacks registered with App.WhenShown or App.WhenDialogShown before
 * the click that opens them. The last test also checks the header bytes of a published SWF file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoSlip.CustContrls.FileListView;
using PhotoSlip.CustContrls.MusicView;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using Xunit;

namespace PhotoSlip.Tests
{
    public class MainWindowTests : MainWindowFixture
    {
        /// <summary>
        /// Looked up afresh on every use, so it returns the control the window holds at that
        /// moment.
        /// </summary>
        FileListView PhotoList { get { return App.Field<FileListView>(main, "PhotoList"); } }

        [Fact]
        public void AddRotateAndDeletePhotos()
        {
            main.AddPhotos(new[] { Photos.Make("a", 400, 300), Photos.Make("b", 300, 400), Photos.Make("c", 400, 300) });
            // Lets queued window messages run before the tiles and thumbnails are checked.
            Application.DoEvents();
            Assert.Equal(3, PhotoList.FileItemList.Count);
            Assert.All(PhotoList.FileItemList, item => Assert.NotNull(item.ThumImage));
            // The 300x400 photo fits 52x70, centred in the 85x70 thumbnail: red left, blue right.
            Bitmap thumb = PhotoList.FileItemList[1].ThumImage;
            // At the 70/400 scale the photo is about 52 pixels wide and starts near x = 16. So x 5
            // and 80 fall in the empty sides, x 20 in the red half (16 to 42) and x 64 in the blue
            // half (42 to 68).
            Color[] row = { thumb.GetPixel(5, 35), thumb.GetPixel(20, 35), thumb.GetPixel(64, 35), thumb.GetPixel(80, 35) };
            Assert.True(row[0].A == 0 && row[3].A == 0, "sides " + row[0] + row[3]);
            Assert.True(row[1].R > 200 && row[1].B < 60 && row[2].B > 200 && row[2].R < 60, "photo " + row[1] + row[2]);
            // After adding, each entry's thumbnail has also been written to disk, and the publish
            // button is enabled.
            Assert.True(File.Exists(Fun.FileInforList[1].TempThumBmpPath));
            Assert.True(App.Field<Control>(main, "PublishBtn").Enabled);

            FileItem first = PhotoList.FileItemList[0];
            App.Call(first, "RightBtn_Click", null, EventArgs.Empty);
            // One right turn sets rotation status 1 and swaps the selection rectangle of the
            // 400x300 photo to 300x400.
            Assert.Equal(1, Fun.FileInforList[0].RotationStatus);
            Assert.Equal(new Rectangle(0, 0, 300, 400), Fun.FileInforList[0].PicSelRect);

            fileInfo second = Fun.FileInforList[1];
            App.Call(PhotoList.FileItemList[0], "DelBtn_Click", null, EventArgs.Empty);
            Assert.Equal(2, PhotoList.FileItemList.Count);
            // Calling Photos.Make again only rewrites c.jpg and returns the same path to compare
            // with.
            Assert.Equal(new[] { second.FileName, Photos.Make("c", 400, 300) }, Fun.FileInforList.Select(f => f.FileName));
        }

        /// <summary>
        /// Hands a mouse message to the tile's DefWndProc, as Windows does (Mono does not).
        /// </summary>
        static void Mouse(FileItem tile, int msg, Point client)
        {
            // lParam packs the client point as y in the high word and x in the low word, as
            // Windows mouse messages do.
            object[] args = { Message.Create(tile.Handle, msg, IntPtr.Zero, (IntPtr)((client.Y << 16) | client.X)) };
            typeof(FileItem).GetMethod("DefWndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tile, args);
        }

        [Fact]
        public void DraggingATileReordersThePhotos()
        {
            string[] files = { Photos.Make("a", 400, 300), Photos.Make("b", 300, 400), Photos.Make("c", 400, 300) };
            main.AddPhotos(files);
            Application.DoEvents();
            FileItem first = PhotoList.FileItemList[0], last = PhotoList.FileItemList[2];
            // 0x201, 0x200 and 0x202 are the Windows left-button-down, mouse-move and
            // left-button-up messages, all sent to the dragged tile.
            Mouse(first, 0x201, new Point(10, 10));
            // The point is in the first tile's client coordinates: the offset to the last tile
            // plus three quarters of its width lands past its middle, so the first photo is
            // expected to drop after it.
            Mouse(first, 0x200, last.Location - (Size)first.Location + new Size(last.Width * 3 / 4, last.Height / 2));
            Mouse(first, 0x202, new Point(10, 10));
            Assert.Equal(new[] { files[1], files[2], files[0] }, Fun.FileInforList.Select(f => f.FileName));
            // Tiles and list entries must end up in the same order.
            Assert.Equal(Fun.FileInforList, PhotoList.FileItemList.Select(item => item.PImageFile));
        }

        [Fact]
        public void TheWheelStopsAtTheBottomOfThePhotoList()
        {
            // Twelve copies of one photo are enough to make the list scroll.
            main.AddPhotos(Enumerable.Repeat(Photos.Make("a", 400, 300), 12).ToArray());
            Application.DoEvents();
            VScrollProperties bar = PhotoList.VerticalScroll;
            Assert.True(bar.Maximum > 0);
            bar.Value = bar.Maximum;
            // A delta of -120 is one notch downwards; the timer handler is then called by hand so
            // whatever scrolling it does runs before the check.
            App.Call(PhotoList, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
            App.Call(PhotoList, "timer1_Tick", null, EventArgs.Empty);
            Assert.Equal(bar.Maximum, bar.Value);
        }

        [Fact]
        public void CancellingTheAddDialogAddsNothing()
        {
            // Registered before the click, because the callback must run while the modal dialog is
            // open.
            App.WhenDialogShown(dialog => dialog.DialogResult = DialogResult.Cancel);
            App.Call(main, "AddPhotoBtn_Click", null, EventArgs.Empty);
            Assert.Empty(PhotoList.FileItemList);
            Assert.Empty(Fun.FileInforList);
        }

        [Fact]
        public void TheEditorOpensFromATileAndTheTileRendersItsChoiceAfter()
        {
            main.AddPhotos(new[] { Photos.Make("a", 400, 300) });
            Application.DoEvents();
            FileItem tile = PhotoList.FileItemList[0];
            object edited = null;
            App.WhenShown<FormEdit>(edit =>
            {
                edited = App.Field<object>(edit, "ObjFileInfor");
                Fun.FileInforList[0].PicEffect = 1;
                edit.Close();
            });
            App.Call(tile, "SteupBtn_Click", null, EventArgs.Empty);
            Assert.Same(Fun.FileInforList[0], edited);
            // Ten pixels left of centre lies in the red half of the source photo, so equal red,
            // green and blue there show the chosen effect reached the thumbnail.
            Color pixel = tile.ThumImage.GetPixel(tile.ThumImage.Width / 2 - 10, tile.ThumImage.Height / 2);
            Assert.True(pixel.R == pixel.G && pixel.G == pixel.B, pixel.ToString());
        }

        [Fact]
        public void AddAndDeleteMusic()
        {
            MusicView musicList = App.Field<MusicView>(main, "MusicList");
            main.AddMusic(new[] { Photos.Track("one"), Photos.Track("two") });
            Assert.Equal(new[] { "one.mp3", "two.mp3" }, musicList.ItemList.Select(item => item.Caption));
            // A music tile's setting button deletes that tile together with its track entry.
            App.Call(musicList.ItemList[0], "Setting_IB_Click", null, EventArgs.Empty);
            Assert.Equal("two.mp3", musicList.ItemList.Single().Caption);
            Assert.Equal(Photos.Track("two"), Fun.MusicFileInforList.Single().FileName);
        }

        static void Click(MusicView strip, MusicItem tile, bool ctrl)
        {
            // Ctrl held down, as MusicView_KeyDown records it.
            typeof(MusicView).GetField("IsContDown", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(strip, ctrl);
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            App.Call(tile, "OnMouseDown", press);
            App.Call(tile, "OnMouseUp", press);
        }

        [Fact]
        public void TheMusicStripScrollsSelectsAndDeletesTilesInStep()
        {
            MusicView strip = App.Field<MusicView>(main, "MusicList");
            Control right = App.Field<Control>(main, "MusicRightBtn");
            main.AddMusic(new[] { "one", "two", "three", "four" }.Select(Photos.Track).ToArray());
            // Four tracks overflow the strip and show the right scroll button; once one is deleted
            // the rest fit and it hides.
            Assert.True(right.Visible);
            App.Call(strip.ItemList[3], "Setting_IB_Click", null, EventArgs.Empty);
            Assert.False(right.Visible);

            main.AddMusic(new[] { "five", "six" }.Select(Photos.Track).ToArray());
            // The tiles now hold one, two, three, five and six.
            MusicItem[] tiles = strip.ItemList.ToArray();
            Click(strip, tiles[3], false);
            Assert.True(tiles[3].Right <= strip.Width);
            for (int i = 1; i < tiles.Length; i++)
                Assert.Equal(tiles[i - 1].Right + 4, tiles[i].Left);

            // A plain click inside a Ctrl selection narrows it on release; a Ctrl-click then adds.
            Click(strip, tiles[1], true);
            // Trace: the click on tiles[3] selected it, the Ctrl-click added tiles[1], this plain
            // click leaves only tiles[1], and the next Ctrl-click adds tiles[2].
            Click(strip, tiles[1], false);
            Click(strip, tiles[2], true);
            Assert.Equal(new[] { tiles[1], tiles[2] }, strip.SelItemList);

            // A selected tile deleted by its own button leaves the selection before Delete is pressed.
            App.Call(tiles[2], "Setting_IB_Click", null, EventArgs.Empty);
            // Delete then removes only tiles[1], track two; three already went with its own
            // button, leaving one, five and six.
            strip.MusicView_KeyUp(strip, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new[] { "one", "five", "six" }.Select(Photos.Track), Fun.MusicFileInforList.Select(track => track.FileName));
        }

        [Fact]
        public void PublishPacksTheSlideshowIntoOneSwf()
        {
            main.AddPhotos(new[] { Photos.Make("a", 400, 300), Photos.Make("b", 300, 400) });
            main.AddMusic(new[] { Photos.Track("one") });
            Application.DoEvents();
            // Keeps the last template published, Simple, for the failure case after the loop.
            Fun.CustomInfor template = default(Fun.CustomInfor);
            string output = Path.Combine(Photos.Folder, "show.swf");
            foreach (string name in new[] { "Wall", "Simple" })
            {
                Fun.CustomInforSelected = Fun.CustomDictList.First(entry => Entry(entry).CustomName == name);
                template = Entry(Fun.CustomInforSelected);
                // Removing the old output makes the checks read a file that this publish wrote.
                File.Delete(output);
                Assert.Equal("Conversion succeeded.", App.MessageOf(() => main.Publish(output)));

                byte[] swf = File.ReadAllBytes(output);
                // An uncompressed SWF starts with FWS, and bytes 4 to 7 hold the whole file
                // length.
                Assert.Equal("FWS", Encoding.ASCII.GetString(swf, 0, 3));
                Assert.Equal(swf.Length, BitConverter.ToInt32(swf, 4));
                // The frame rectangle starts at byte 8. Its top 5 bits give the bit width of each
                // of its four signed fields, Xmin, Xmax, Ymin and Ymax, in twips.
                int bits = swf[8] >> 3;
                // field(n) reads field n most significant bit first from bit offset 5 + n * bits.
                // With bits = 15, field(1) spans bits 20 to 34, bytes 10 to 12.
                Func<int, int> field = n => Enumerable.Range(5 + n * bits, bits).Aggregate(0, (v, b) => (v << 1) | ((swf[8 + b / 8] >> (7 - b % 8)) & 1));
                // Twenty twips make a pixel, so a 600-pixel width reads as 12000.
                Assert.Equal(template.UsetInfor.module_Width * 20, field(1));
                Assert.Equal(template.UsetInfor.module_Height * 20, field(3));
                string text = Encoding.ASCII.GetString(swf);
                foreach (string part in new[] { "Slide2", "Sound1", "Watermark", "<slideshow" })
                    Assert.Contains(part, text);
                // A 3D template has neither thumbnails nor transitions.
                Assert.Equal(!template.DDD, text.Contains("Thumbnail2") && text.Contains("Transition2"));
            }

            // With the template's XML moved away the same publish must fail; the finally block
            // puts it back so later tests still find it.
            File.Move(template.XmlPath, template.XmlPath + ".away");
            try
            {
                Assert.Equal("Conversion failed.", App.MessageOf(() => main.Publish(output + "2")));
            }
            finally
            {
                File.Move(template.XmlPath + ".away", template.XmlPath);
            }
        }
    }
}
