using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PhotoSlip.CustContrls.FileListView;
using Xunit;

namespace PhotoSlip.Tests
{
    public class MainWindowTests : IDisposable
    {
        readonly FormMain main;

        public MainWindowTests()
        {
            App.Start();
            Fun.FileInforList.Clear();
            Fun.MusicFileInforList.Clear();
            main = new FormMain();
            main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            main.Dispose();
        }

        FileListView PhotoList { get { return App.Field<FileListView>(main, "PhotoList"); } }

        [Fact]
        public void AddRotateAndDeletePhotos()
        {
            main.AddPhotos(new[] { Photos.Make("a", 400, 300), Photos.Make("b", 300, 400), Photos.Make("c", 400, 300) });
            Application.DoEvents();
            Assert.Equal(3, PhotoList.FileItemList.Count);
            Assert.All(PhotoList.FileItemList, item => Assert.NotNull(item.ThumImage));
            Assert.True(File.Exists(Fun.FileInforList[1].TempThumBmpPath));
            Assert.True(App.Field<Control>(main, "PublishBtn").Enabled);

            FileItem first = PhotoList.FileItemList[0];
            App.Call(first, "RightBtn_Click", null, EventArgs.Empty);
            Assert.Equal(1, Fun.FileInforList[0].RotationStatus);
            Assert.Equal(new Rectangle(0, 0, 300, 400), Fun.FileInforList[0].PicSelRect);

            fileInfo second = Fun.FileInforList[1];
            App.Call(PhotoList.FileItemList[0], "DelBtn_Click", null, EventArgs.Empty);
            Assert.Equal(2, PhotoList.FileItemList.Count);
            Assert.Equal(new[] { second.FileName, Photos.Make("c", 400, 300) }, Fun.FileInforList.Select(f => f.FileName));
        }
    }
}
