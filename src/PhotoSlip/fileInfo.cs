using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using PhotoSlip.Public;

namespace PhotoSlip
{
    /// <summary>
    /// One photo or music track of the slideshow. A photo's pictures are rendered by ThreadBmp
    /// from BigFileName; its working files lie under TempThumImagePath and TempBigImagePath.
    /// </summary>
    public class fileInfo
    {
        public string FileName;
        public string BigFileName;
        public string TempFileName;
        public string TempBigFileName;
        public string TempThumBmpPath;
        public string Transition;
        public int PicEffect;
        public int RotationStatus;
        /// <summary>
        /// The crop, in pixels of the rotated picture.
        /// </summary>
        public Rectangle PicSelRect;

        public string transPath;
        public int transSize;
        public string slidbmpPath;
        public int slidbmpSize;
        public string thumbmpPath;
        public int thumbmpSize;
        public string soundsPath;
        public int soundsSize;

        public fileInfo()
        {
        }

        /// <summary>
        /// A photo: the whole picture selected, the first transition chosen.
        /// </summary>
        public fileInfo(string photoFile)
        {
            FileName = BigFileName = photoFile;
            string name = Guid.NewGuid().ToString("N");
            TempFileName = SysSetInfo.SysUserSetInfo.TempThumImagePath + name + "_s.jpg";
            TempThumBmpPath = SysSetInfo.SysUserSetInfo.TempThumImagePath + name + ".jpg";
            TempBigFileName = SysSetInfo.SysUserSetInfo.TempBigImagePath + name + ".jpg";
            Transition = Fun.TranDictList.Keys.FirstOrDefault();
            using (Bitmap photo = new Bitmap(photoFile))
            {
                PicSelRect = new Rectangle(Point.Empty, photo.Size);
            }
        }

        public Bitmap GetImage(bool IsSmall, bool IsSelectRect, int effect)
        {
            return new ThreadBmp(this).GetImage(IsSmall, IsSelectRect, effect);
        }

        /// <summary>
        /// The full slide: rotated, cropped when IsSelectRect is true, with the effect.
        /// </summary>
        public Bitmap GetOrgImage(bool IsSelectRect, int effect)
        {
            return GetImage(false, IsSelectRect, effect);
        }

        /// <summary>
        /// A new bitmap of the picture shrunk to fit into size, its proportions kept.
        /// </summary>
        public Bitmap GetBmp(ref Bitmap picture, Size size)
        {
            double scale = Math.Min(1, Math.Min((double)size.Width / picture.Width, (double)size.Height / picture.Height));
            Bitmap fitted = new Bitmap(Math.Max(1, (int)(picture.Width * scale)), Math.Max(1, (int)(picture.Height * scale)));
            using (Graphics g = Graphics.FromImage(fitted))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(picture, new Rectangle(Point.Empty, fitted.Size));
            }
            return fitted;
        }

        /// <summary>
        /// Writes TempFileName, the rotated and cropped picture at size that the effect previews
        /// start from, and TempThumBmpPath, the same with the chosen effect.
        /// </summary>
        public void SetTempBmpFile(Size size)
        {
            Bitmap picture = GetImage(false, true, 0);
            Bitmap small = GetBmp(ref picture, size);
            small.Save(TempFileName, ImageFormat.Jpeg);
            picture.Dispose();
            small.Dispose();
            picture = GetImage(true, false, PicEffect);
            picture.Save(TempThumBmpPath, ImageFormat.Jpeg);
            picture.Dispose();
        }
    }
}
