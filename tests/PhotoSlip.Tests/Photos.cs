using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PhotoSlip.Tests
{
    /// <summary>
    /// Photo and music files for the tests, made in a temporary folder.
    /// </summary>
    public static class Photos
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "photoslip-tests");

        /// <summary>
        /// A JPEG of the given size, left half red and right half blue.
        /// </summary>
        public static string Make(string name, int width, int height)
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, name + ".jpg");
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, width / 2, height);
                g.FillRectangle(Brushes.Blue, width / 2, 0, width - width / 2, height);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        public static string Track(string name)
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, name + ".mp3");
            File.WriteAllBytes(path, new byte[] { 0xFF, 0xFB, 0x90, 0x00 });
            return path;
        }
    }
}
