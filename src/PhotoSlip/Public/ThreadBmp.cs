/*
 * Turns a picture described by a fileInfo record into a Bitmap, and in one constructor also sends
 * it to a window. GetImage drives the pipeline. GetEffectPic loads the small or big file and
 * either applies one of the native FunDLL filters or makes a plain copy. For the big file only,
 * RotatePic then turns the result by quarter turns taken from RotationStatus and can crop it to
 * PicSelRect. The longer constructor runs that pipeline, optionally saves a thumbnail,
 * JPEG-encodes the picture and sends the bytes to a window handle as message 1125. Every step
 * reads the same Fileinfor record.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PhotoSlip.Public
{
    class ThreadBmp
    {
        /// <summary>
        /// Supplies the file names, effect index, rotation status and selection rectangle that
        /// every method reads. Either constructor sets it once.
        /// </summary>
        fileInfo Fileinfor;

        /// <summary>
        /// Renders for fileinfor on demand (GetImage), without sending anything.
        /// </summary>
        public ThreadBmp(fileInfo fileinfor)
        {
            Fileinfor = fileinfor;
        }

        /// <summary>
        /// 特效窗口线程滤镜图片获取
        /// </summary>
        public unsafe ThreadBmp(IntPtr Hanle, fileInfo fileinfor, bool OriginalBmp, bool SvaeThumBmp, Size size, Size thumsize)
        {
            Fileinfor = fileinfor;

            Bitmap OriginalPhoto;
            Bitmap BgBmp;

            // With OriginalBmp the big picture is only rotated. Otherwise it is also cropped to
            // PicSelRect and passed through fileinfor.GetBmp with size, and that result becomes
            // the picture sent.
            if (OriginalBmp == true)
            {
                OriginalPhoto = GetImage(false, false, fileinfor.PicEffect);
                BgBmp = new Bitmap(OriginalPhoto);
            }
            else
            {
                OriginalPhoto = GetImage(false, true, fileinfor.PicEffect);
             
                BgBmp = fileinfor.GetBmp(ref OriginalPhoto, size);
            }

         
            // Both branches leave BgBmp as a separate bitmap, so the rendered source can be
            // released here.
            OriginalPhoto.Dispose();

            IntPtr ptr;

            byte[] bytes;
            // The window receives JPEG-encoded bytes rather than a bitmap object, so the picture
            // is flattened into a byte array first.
            MemoryStream ms = new MemoryStream();
            BgBmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

            bytes = ms.ToArray();
            ms.Dispose();

            // The bytes stay pinned until the message has been handled.
            GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            // Pinning stops the garbage collector from moving the array, so this address stays
            // valid until Free is called.
            ptr = pin.AddrOfPinnedObject();



            // The thumbnail is made from BgBmp, the picture about to be sent, before BgBmp is
            // disposed. Exceptions here are swallowed, so a failed thumbnail never stops the send.
            if (SvaeThumBmp == true)
            {

                try
                {
                    Bitmap ThumBitmap = fileinfor.GetBmp(ref BgBmp, thumsize);
                    ThumBitmap.Save(fileinfor.TempThumBmpPath, ImageFormat.Jpeg);
                    ThumBitmap.Dispose();
                }
                catch (Exception ex)
                {

                }

            }

            BgBmp.Dispose();


            //这是大图
            FunDLL.SendMessage(Hanle, 1125, bytes.Length, ptr);
            // The message carries the length as wParam and the pinned address as lParam. 1125 is
            // WM_USER (1024) plus 101, which falls in the application-defined message range.
            pin.Free();
        }

        /// <summary>
        /// 特效处理接口函数
        /// </summary>
        /// <param name="returnBmp">效果处理接口,返回bmp</param>
        /// <param name="ImageIndex">效果类型,0表示无效果</param>
        /// <param name="IsSmall">效果处理所用的原图为TempFileName或BigFileName;值TRUE为TempFileName原图</param>
        public void GetEffectPic(out Bitmap returnBmp, int ImageIndex, bool IsSmall)
        {

            // This value is only a placeholder. Both branches below replace it with an unmanaged
            // UTF-16 copy of a file name, which the native filters take as their source and the
            // finally block frees.
            IntPtr SourceBmp = new IntPtr(Marshal.SizeOf(typeof(System.Char)));
            if (IsSmall == true)
            {
                SourceBmp = Marshal.StringToHGlobalUni(Fileinfor.TempFileName);
            }
            else
            {
                SourceBmp = Marshal.StringToHGlobalUni(Fileinfor.BigFileName);
            }


            // These outputs are filled by the native filter: a pixel pointer, the size, the
            // stride, and a value that is later cast to PixelFormat.
            returnBmp = null;
            IntPtr scan0 = IntPtr.Zero;
            int TargetWidth = 0;
            int TargetHeight = 0;
            int TargetStride = 0;
            int TargetScan0 = 0;
            

            try
            {
                // Index 0 copies the file unchanged, and indexes 1 to 7 each call one FunDLL
                // filter with fixed parameters. Any other index runs no filter and leaves all
                // outputs at zero.
                switch (ImageIndex)
                {
                    case 0:
                        Bitmap Bmp=null;
                        if(IsSmall==true)
                        {
                            Bmp = new Bitmap(Fileinfor.TempFileName);
                        }
                        else
                        {
                            Bmp = new Bitmap(Fileinfor.BigFileName);
                        }

                        // Drawing into a new bitmap and disposing the loaded one gives a result
                        // that no longer depends on the file, which Bitmap(string) keeps open
                        // while it lives. The return below still runs the finally block, so
                        // SourceBmp is freed.
                        returnBmp = new Bitmap(Bmp.Width, Bmp.Height);
                        Graphics gs = Graphics.FromImage(returnBmp);
                        gs.DrawImage(Bmp, new Rectangle(0, 0, Bmp.Width,Bmp.Height), 0, 0, Bmp.Width, Bmp.Height, GraphicsUnit.Pixel);
                        gs.Dispose();
                        Bmp.Dispose();
                       
                        return;
                    case 1:


                        FunDLL.ImageEffect_ImageGrayFilm(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0);

                        break;
                    case 2:

                        FunDLL.ImageEffect_ImageSharpen(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0, 2);

                        break;
                    case 3: 

                        FunDLL.ImageEffect_ImageRand(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0, 64, 41);

                        break;
                    case 4:


                        FunDLL.ImageEffect_ImageLinear(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0, 9);

                        break;
                    case 5:


                        FunDLL.ImageEffect_ImageGamma(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0, 2);

                        break;
                    case 6:


                        FunDLL.ImageEffect_ImageBox(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0, 4);

                        break;
                    case 7:
                        // The colour argument is built in steps: FromHtml then ToHtml gives
                        // "#0048FE", "#" becomes "0x", and base-16 parsing yields 0x0048FE, which
                        // is 18686.
                        FunDLL.ImageEffect_ImageColorMask(SourceBmp, ref scan0, ref TargetWidth, ref TargetHeight, ref TargetStride, ref TargetScan0,
                            Convert.ToUInt32(System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml("#0048fe")).Replace("#", "0x"), 16));

                        break;

                }





            }
            catch (Exception ex)
            {
                // After the message the failure goes on to the caller, as there is no picture.
                MessageBox.Show(ex.ToString());
                throw;
            }
            finally
            {
                Marshal.FreeHGlobal(SourceBmp);
            }
            // The first Bitmap wraps the native pixel buffer at scan0 without copying it. Drawing
            // it into a fresh bitmap gives the caller a picture with its own memory, and EffectBmp
            // is disposed right after.
            Bitmap EffectBmp = new Bitmap(TargetWidth, TargetHeight, TargetStride, (PixelFormat)TargetScan0, scan0);
            returnBmp = new Bitmap(EffectBmp.Width, EffectBmp.Height);
            Graphics tdGraphics = Graphics.FromImage(returnBmp);
            tdGraphics.DrawImage(EffectBmp, new Rectangle(0, 0, EffectBmp.Width, EffectBmp.Height));
            tdGraphics.Dispose();
            EffectBmp.Dispose();
        }

        /// <summary>
        /// 图片裁剪后填充旋转正确图像
        /// </summary>
        /// <param name="OutBmp"></param>
        /// <param name="IsSelectRect">是否获取当前旋转裁剪后的图片 true裁剪后的图片,false原图旋转的图片</param>
        public void RotatePic(ref Bitmap OutBmp, bool IsSelectRect = false)
        {          
            Bitmap bmp;
            // The canvas is a square whose side is the longer edge, so the picture fits after any
            // quarter turn. For example, 400×300 gives a 400×400 canvas.
            if (OutBmp.Width > OutBmp.Height)
            {
                 bmp = new Bitmap(OutBmp.Width, OutBmp.Width);
            }
            else
            {
                 bmp = new Bitmap(OutBmp.Height, OutBmp.Height);
            }


            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(1, 1, bmp.Width, bmp.Height);
            System.Drawing.PointF center = new System.Drawing.PointF(rect.Width / 2, rect.Height / 2);
            // This centres the picture on the canvas using integer halves. For 400×300, rx =
            // 200−200 = 0 and ry = 200−150 = 50, so imgrect is (0, 50, 400, 300) and imgcenter is
            // (200, 200).
            float rx = center.X - OutBmp.Width / 2;
            float ry = center.Y - OutBmp.Height / 2;
            System.Drawing.RectangleF imgrect = new System.Drawing.RectangleF(rx, ry, OutBmp.Width, OutBmp.Height);
            System.Drawing.PointF imgcenter = new System.Drawing.PointF(imgrect.X + (imgrect.Width / 2), imgrect.Y + (imgrect.Height / 2));
            Graphics g = Graphics.FromImage(bmp);

            /*横竖分辨率是否一致,横竖分辨率不一致效果不好,尤其是图片大的*/
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;



            // Together with the translate back after the switch, this makes the rotation turn
            // about the picture's own centre instead of the canvas origin.
            g.TranslateTransform(imgcenter.X, imgcenter.Y);
            System.Drawing.Rectangle GetRect = new System.Drawing.Rectangle();
            System.Drawing.RectangleF retrect = new System.Drawing.RectangleF();
            // For each status, GetRect gets the output size and retrect gets the canvas area the
            // turned picture covers. At 90 and 270 degrees, width swaps with height and X swaps
            // with Y. In the 400×300 example at 90 degrees, retrect becomes (50, 0, 300, 400) and
            // GetRect becomes 300×400. Any status other than 0 to 3 leaves both rectangles empty.
            switch (Fileinfor.RotationStatus)
            {
                case 0:
                    g.RotateTransform(0);
                    GetRect = new System.Drawing.Rectangle(0, 0, OutBmp.Width, OutBmp.Height);
                    retrect = imgrect;

                    break;
                case 1:
                    g.RotateTransform(90);
                    GetRect = new System.Drawing.Rectangle(0, 0, OutBmp.Height, OutBmp.Width);
                    retrect = imgrect;
                    retrect.X = imgrect.Y;
                    retrect.Y = imgrect.X;
                    retrect.Width = imgrect.Height;
                    retrect.Height = imgrect.Width;

                    break;
                case 2:
                    g.RotateTransform(180);
                    GetRect = new System.Drawing.Rectangle(0, 0, OutBmp.Width, OutBmp.Height);
                    retrect = imgrect;
                    break;
                case 3:
                    g.RotateTransform(270);
                    GetRect = new System.Drawing.Rectangle(0, 0, OutBmp.Height, OutBmp.Width);
                    retrect = imgrect;
                    retrect.X = imgrect.Y;
                    retrect.Y = imgrect.X;
                    retrect.Width = imgrect.Height;
                    retrect.Height = imgrect.Width;

                    break;
            }

            /*将矩形中心点移到画布中心*/
            g.TranslateTransform(-imgcenter.X, -imgcenter.Y);


            g.DrawImage(OutBmp, imgrect);
            g.ResetTransform();
            g.Dispose();
            // The incoming picture is replaced by the result below.
            OutBmp.Dispose();


            //得到裁剪后图片
            Bitmap CutOutBmp = new Bitmap(GetRect.Width, GetRect.Height);


            Graphics CutOutBmpg = Graphics.FromImage(CutOutBmp);
            // Copies retrect from the square canvas into the output at 1:1, dropping the blank
            // margins around the turned picture.
            CutOutBmpg.DrawImage(bmp, new RectangleF(GetRect.X, GetRect.Y, GetRect.Width, GetRect.Height), retrect, GraphicsUnit.Pixel);

            CutOutBmpg.Dispose();
            bmp.Dispose();

            // PicSelRect is read in the coordinates of the turned picture and copied at its own
            // size. Otherwise the whole turned picture is copied unchanged. Either way OutBmp ends
            // as a new bitmap that replaces the one passed in.
            if (IsSelectRect == true)
            {
                OutBmp = new Bitmap(Fileinfor.PicSelRect.Width, Fileinfor.PicSelRect.Height);
                Graphics OutBmpg = Graphics.FromImage(OutBmp);
                OutBmpg.DrawImage(CutOutBmp, new Rectangle(0, 0, OutBmp.Width, OutBmp.Height), Fileinfor.PicSelRect, GraphicsUnit.Pixel);
                OutBmpg.Dispose();
                CutOutBmp.Dispose();
            }
            else
            {
                OutBmp = new Bitmap(CutOutBmp.Width, CutOutBmp.Height);
                Graphics OutBmpg = Graphics.FromImage(OutBmp);
                Rectangle t;
                t = new Rectangle(0, 0, OutBmp.Width, OutBmp.Height);
                OutBmpg.DrawImage(CutOutBmp, t,t,GraphicsUnit.Pixel);
                OutBmpg.Dispose();
                CutOutBmp.Dispose();
            }
        }

        /// <summary>
        /// 获取
        /// </summary>
        public Bitmap GetImage(bool IsSmall = false, bool IsSelectRect = false, int effectindex = 0)
        {

            Bitmap OutBmp;
            // IsSmall picks the temp file and returns the filtered picture as it is. The big file
            // also goes through rotation and the optional crop, so IsSelectRect matters only when
            // IsSmall is false.
            GetEffectPic(out OutBmp, effectindex, IsSmall);
          
            if (IsSmall == false)
            {
                RotatePic(ref OutBmp, IsSelectRect);

            }



            return OutBmp;
        }







    }
}
