/*
 * Shows a bitmap as a fitted, centered preview and lets the user drag a crop frame, or any of its
 * eight handles, inside that preview, then reports the frame in the source image's pixels. Setting
 * Uimage builds the preview in GetBmp and resets the frame to cover the whole preview. Painting
 * tints the preview, redraws the frame area untinted and draws the handles; the handle rectangles
 * are recalculated during painting and the mouse handlers hit-test against them. Mouse down picks
 * a drag mode from the cursor chosen on the last hover, mouse moves update TempMoveRect against
 * the committed DrawLineRect, and mouse up commits the frame and raises SetResetApplyBtn. Apply
 * and Reset then settle ApplyRect and raise OutRect through ChaneRect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PhotoSlip.Properties;

namespace PhotoSlip.CustContrls.Crop
{
	public partial class CropEdit : UserControl
	{
        /// <summary>
        /// Gap in pixels kept between the control's edges and the preview. Only GetBmp reads it, so
        /// a change shows after the next Uimage assignment.
        /// </summary>
        private int paddingAll = 4;
		/// <summary>
		/// Pixel size of the source bitmap, kept after that bitmap is disposed. GetBmp, ChaneRect
		/// and ChaneYRect scale between this size and DrawImageRect.
		/// </summary>
		private Size UimageSize;
		private Bitmap uimage;

        /// <summary>
        /// Value that is passed back unchanged as the first argument of OutRect.
        /// </summary>
        private object fileInforObj;
        /// <summary>
        /// Scaled preview built by GetBmp. All painting draws from it, and the Uimage setter
        /// disposes the previous preview before replacing it.
        /// </summary>
        public Bitmap Thumimage;

        /// <summary>
        /// 传出裁剪的临时尺寸
        /// </summary>
        public event OutRectDel OutRect;
        /// <summary>
        /// Receives the caller's FileInforObj and the crop rectangle in source image pixels.
        /// </summary>
        public delegate void OutRectDel(object FileInforObj, Rectangle outRect);

        public int PaddingAll
        {
            get { return paddingAll; }
            set { paddingAll = value; }
        }

        public Bitmap Uimage
        {
            get 
            {
                return uimage;
            }
            // Assigning null only stores the field and leaves the preview and frame as they were.
            // Otherwise the size is recorded first, because GetBmp reads UimageSize rather than
            // the bitmap's own size.
            set
            {
                uimage = value;
                if (uimage == null)
                {
                    return;
                }
                UimageSize = new Size(uimage.Width, uimage.Height);

                if (Thumimage != null)
                {
                    Thumimage.Dispose();
                }
                GetBmp(out Thumimage, uimage);

                // The source is disposed once the preview is built, so later drawing and mapping
                // rely only on Thumimage and UimageSize.
                uimage.Dispose();//释放GDI+资源

                Invalidate();
            }
        }

        public object FileInforObj
        {
            get { return fileInforObj; }
            set { fileInforObj = value; }
        }
        
        public CropEdit()
		{
			InitializeComponent();
            // Double buffering keeps the preview from flickering, since every drag step calls
            // Refresh and repaints the whole control.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
		}

        private void CropEdit_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;


            // With no preview, only the handles are drawn, laid out around whatever TempMoveRect
            // holds.
            if (Thumimage != null)
            {
                DrawImage(g);//绘制图片
                // The frame area is drawn again from the preview without the tint, so it stands
                // out from the dimmed area around it. The source offset is the frame's position
                // relative to DrawImageRect. For example, a preview at x 4 and a frame at x 54
                // copy from preview column 50.
                g.DrawImage(Thumimage, TempMoveRect, TempMoveRect.Left - DrawImageRect.Left, TempMoveRect.Top - DrawImageRect.Top, TempMoveRect.Width, TempMoveRect.Height, GraphicsUnit.Pixel);
            }

            // Handles are drawn last so they sit on top. Drawing them also refreshes the
            // rectangles the mouse handlers hit-test against.
            DrawAnglePic(g);

        }

        //绘制八个控制点
        private void DrawAnglePic(Graphics g)
        {
            // Each handle is an 8 by 8 square inside the frame. Corner handles sit flush with the
            // frame, the right and bottom ones are pulled in by 8, and the edge-middle handles
            // start at the midpoint instead of being centered on it. For example, a frame at x 50
            // with width 100 puts the top handle at x 100 and the right-side handles at x 142.
            LeftTopRect = new Rectangle(TempMoveRect.Left, TempMoveRect.Top, 8, 8);
            TopRect = new Rectangle((TempMoveRect.Left + (TempMoveRect.Width / 2)), TempMoveRect.Top, 8, 8);
            RightTopRect = new Rectangle(TempMoveRect.Left + TempMoveRect.Width - 8, TempMoveRect.Top, 8, 8);
            LeftRect = new Rectangle(TempMoveRect.Left, TempMoveRect.Top + (TempMoveRect.Height / 2), 8, 8);
            RightRect = new Rectangle(TempMoveRect.Left + TempMoveRect.Width - 8, TempMoveRect.Top + (TempMoveRect.Height / 2), 8, 8);
            LeftBottomRect = new Rectangle(TempMoveRect.Left, TempMoveRect.Bottom - 8, 8, 8);
            BottomRect = new Rectangle(TempMoveRect.Left + (TempMoveRect.Width / 2), TempMoveRect.Bottom - 8, 8, 8);
            RightBottomRect = new Rectangle(TempMoveRect.Left + TempMoveRect.Width - 8, TempMoveRect.Bottom - 8, 8, 8);

            SolidBrush drawPinBrush = new SolidBrush(Color.Blue);

            g.DrawImage(Resources.PointPic, LeftTopRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, TopRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, RightTopRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, LeftRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, RightRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, LeftBottomRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, BottomRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            g.DrawImage(Resources.PointPic, RightBottomRect, 0, 0, 8, 8, GraphicsUnit.Pixel);
            drawPinBrush.Dispose();
        }

        /// <summary>
        /// Where the preview sits in control coordinates. GetBmp sets it, and every drag is bounded
        /// by it.
        /// </summary>
        private Rectangle DrawImageRect = new Rectangle(0, 0, 20, 20);
        /// <summary>
        /// Committed crop frame in control coordinates, updated on mouse up and by Apply, Reset and
        /// ChaneYRect. Drags measure from it rather than from the live frame.
        /// </summary>
        private Rectangle DrawLineRect = new Rectangle(0, 0, 0, 0);
        //绘制图片呢四角线
        private void DrawFoursLine(Graphics g)
        {
            Brush b = new SolidBrush(Color.Yellow);
            Pen p = new Pen(b, 1f);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawRectangle(p, DrawLineRect);
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {

        }

        //绘制图片
        private void DrawImage(Graphics g)
        {
            // The preview is drawn 1:1 into DrawImageRect, whose size GetBmp set equal to the
            // preview's. It is then covered with a translucent blue fill, alpha 90 of 255, to dim
            // it.
            g.DrawImage(Thumimage, DrawImageRect, 0, 0, DrawImageRect.Width, DrawImageRect.Height, GraphicsUnit.Pixel);
            using (SolidBrush s = new SolidBrush(Color.FromArgb(90, 120, 199, 255)))
            {
                g.FillRectangle(s, DrawImageRect);
            }
        }

        /// <summary>
        /// Fits the source into the padded control area while keeping its aspect ratio. It then
        /// builds a preview bitmap at that size, centers it, and resets all three frame rectangles
        /// to cover it. Sizes come from UimageSize rather than from TempBitmap, so UimageSize must
        /// already describe TempBitmap, as the Uimage setter arranges.
        /// </summary>
        public void GetBmp(out Bitmap Thumimage, Bitmap TempBitmap)
        {
            //用来控制缩略图的尺寸
            Rectangle containerRect = new Rectangle(paddingAll, paddingAll, this.Width - paddingAll * 2, this.Height - paddingAll * 2);
            //在控件中所占用的实际大小
            int ImageWidth;
            int ImageHeight;
            // Only an image larger than the area in some dimension is shrunk. The longer side is
            // fitted first, and the other side is fitted too if it is still too big. For example,
            // 800x700 in a 400x300 area: width 400 gives height 350, which exceeds 300, so height
            // becomes 300 and width becomes 300*800/700 = 342 after integer division.
            if (UimageSize.Width > containerRect.Width || UimageSize.Height > containerRect.Height)
            {
                if (UimageSize.Width > UimageSize.Height)
                {
                    ImageWidth = containerRect.Width;
                    ImageHeight = ImageWidth * UimageSize.Height / UimageSize.Width;
                    if (ImageHeight > containerRect.Height)
                    {
                        ImageHeight = containerRect.Height;
                        ImageWidth = ImageHeight * UimageSize.Width / UimageSize.Height;
                    }
                }
                else
                {
                    ImageHeight = containerRect.Height;
                    ImageWidth = ImageHeight * UimageSize.Width / UimageSize.Height;
                    if (ImageWidth > containerRect.Width)
                    {
                        ImageWidth = containerRect.Width;
                        ImageHeight = ImageWidth * UimageSize.Height / UimageSize.Width;
                    }
                }
            }
            else
            {
                // An image that already fits is shown at its own size; it is never enlarged.
                ImageWidth = UimageSize.Width;
                ImageHeight = UimageSize.Height;
            }

            //根据指定的大小生成一个缩略图

            Thumimage = new Bitmap(ImageWidth, ImageHeight);
            Graphics g2 = Graphics.FromImage(Thumimage);
            g2.DrawImage(TempBitmap, new Rectangle(0, 0, ImageWidth, ImageHeight), 0, 0, UimageSize.Width, UimageSize.Height, GraphicsUnit.Pixel);

            // Centered in the padded area. With the 342x300 preview above and padding 4, the left
            // edge is 4 + (400-342)/2 = 33.
            DrawImageRect = new Rectangle(containerRect.Left + (containerRect.Width - Thumimage.Width) / 2, containerRect.Top + (containerRect.Height - Thumimage.Height) / 2, Thumimage.Width, Thumimage.Height);
            // The committed, moving and applied frames start as the full preview.
            DrawLineRect = TempMoveRect = ApplyRect = DrawImageRect;

            g2.Dispose();
        }

        /// <summary>
        /// Smallest width or height, in control pixels, that a resize may leave the frame.
        /// </summary>
        private int minSpacing = 10;

        /// <summary>
        /// 宽度或高度最小的距离，默认为10
        /// </summary>
        private int MinSpacing
        {
            get { return minSpacing; }
            set { this.minSpacing = value; }
        }

        /// <summary>
        /// Every committed frame is appended here on mouse up; nothing here removes entries.
        /// </summary>
        private List<Rectangle> StepRectList = new List<Rectangle>();

        /// <summary>
        /// Handle hit areas, recalculated on every paint by DrawAnglePic.
        /// </summary>
        private Rectangle LeftTopRect;
        private Rectangle TopRect;
        private Rectangle RightTopRect;
        private Rectangle LeftRect;
        private Rectangle RightRect;
        private Rectangle LeftBottomRect;
        private Rectangle BottomRect;
        private Rectangle RightBottomRect;

        private int TimeId;

        /// <summary>
        /// True between mouse down and mouse up. While it is set, mouse moves drag the frame
        /// instead of changing the cursor.
        /// </summary>
        private bool IsMouDown;
        /// <summary>
        /// Pointer location at mouse down. Drags add the pointer's offset from this point to the
        /// committed frame.
        /// </summary>
        private Point DownP;

        /// <summary>
        /// Drag modes are set on mouse down from the current cursor and handle hit, and all of them
        /// are cleared on mouse up.
        /// </summary>
        private bool MoveAll;

        private bool MoveLeftTop;
        private bool MoveRightBottom;
        private bool MoveRightTop;
        private bool MoveLeftBottom;
        private bool MoveTop;
        private bool MoveBottom;
        private bool MoveLeft;
        private bool MoveRight;
        /// <summary>
        /// Live frame shown while dragging, in control coordinates. Mouse up copies it to
        /// DrawLineRect, and Apply copies it to ApplyRect.
        /// </summary>
        public Rectangle TempMoveRect;

        /// <summary>
        /// While no button is held, hovering chooses the cursor. MouseDown later reads that cursor
        /// to decide the drag mode.
        /// </summary>
        private void CropEdit_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsMouDown)
            {
                if (DrawImageRect.Contains(e.Location))
                {
                    // Corners are tested before edges. Any other point inside the preview, even
                    // outside the frame, gets the move cursor.
                    if (LeftTopRect.Contains(e.Location) || RightBottomRect.Contains(e.Location))
                    {
                        this.Cursor = Cursors.SizeNWSE;
                    }
                    else if (RightTopRect.Contains(e.Location) || LeftBottomRect.Contains(e.Location))
                    {
                        this.Cursor = Cursors.SizeNESW;
                    }
                    else if (TopRect.Contains(e.Location) || BottomRect.Contains(e.Location))
                    {
                        this.Cursor = Cursors.SizeNS;
                    }
                    else if (LeftRect.Contains(e.Location) || RightRect.Contains(e.Location))
                    {
                        this.Cursor = Cursors.SizeWE;
                    }
                    else
                    {
                        this.Cursor = Cursors.SizeAll;//注意：不是size，是sizeall
                    }
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }

            if (IsMouDown)
            {
                // DownP.X + (e.X - DownP.X) equals e.X, so the left edge follows the pointer while
                // the right edge stays at the committed right. A rejected position returns before
                // Refresh and leaves the frame at the last accepted step. For example, with a
                // committed right of 150 and MinSpacing 10, pointer x 145 leaves width 5 and is
                // rejected, while x 30 gives x 30 and width 120.
                if (MoveLeft)
                {
                    if (DownP.X + (e.X - DownP.X) < DrawImageRect.Left)
                    {
                        return;
                    }

                    if (DrawLineRect.Right - (DownP.X + (e.X - DownP.X)) < MinSpacing)
                    {
                        return;
                    }

                    TempMoveRect.X = DownP.X + (e.X - DownP.X);
                    TempMoveRect.Width = DrawLineRect.Right - TempMoveRect.X;
                }
                // The right edge moves by the pointer's travel since mouse down, added to the
                // committed width. It may not pass the preview's right side.
                if (MoveRight)
                {
                    if (DrawLineRect.X + DrawLineRect.Width + (e.X - DownP.X) > DrawImageRect.Right)
                    {
                        return;
                    }
                    if (DrawLineRect.Width + (e.X - DownP.X) < MinSpacing)
                    {
                        return;
                    }
                    TempMoveRect.Width = DrawLineRect.Width + (e.X - DownP.X);
                    TempMoveRect.X = DrawLineRect.X;
                }
                // Same rule as the left edge, applied on the vertical axis against the preview's
                // top.
                if (MoveTop)
                {
                    if (DownP.Y + (e.Y - DownP.Y) < DrawImageRect.Top)
                    {
                        return;
                    }
                    if (DrawLineRect.Bottom - (DownP.Y + (e.Y - DownP.Y)) < MinSpacing)
                    {
                        return;
                    }

                    TempMoveRect.Y = DownP.Y + (e.Y - DownP.Y);
                    TempMoveRect.Height = DrawLineRect.Bottom - TempMoveRect.Y;
                }
                if (MoveBottom)
                {
                    if (DrawLineRect.Y + DrawLineRect.Height + (e.Y - DownP.Y) > DrawImageRect.Bottom)
                    {
                        return;
                    }
                    if (DrawLineRect.Height + (e.Y - DownP.Y) < MinSpacing)
                    {
                        return;
                    }
                    TempMoveRect.Height = DrawLineRect.Height + (e.Y - DownP.Y);
                    TempMoveRect.Y = DrawLineRect.Y;
                }
                // Corner drags handle each axis separately. An axis that would leave the preview
                // is skipped so the other axis can still move, but reaching the minimum size on
                // either axis returns and drops the whole step.
                if (MoveLeftTop)
                {
                    if (DownP.X + (e.X - DownP.X) >= DrawImageRect.Left)
                    {
                        if (DrawLineRect.Right - (DownP.X + (e.X - DownP.X)) < MinSpacing)
                        {
                            return;
                        }

                        TempMoveRect.X = DownP.X + (e.X - DownP.X);
                        TempMoveRect.Width = DrawLineRect.Right - TempMoveRect.X;
                    }
                    if (DownP.Y + (e.Y - DownP.Y) >= DrawImageRect.Top)
                    {
                        if (DrawLineRect.Bottom - (DownP.Y + (e.Y - DownP.Y)) < MinSpacing)
                        {
                            return;
                        }

                        TempMoveRect.Y = DownP.Y + (e.Y - DownP.Y);
                        TempMoveRect.Height = DrawLineRect.Bottom - TempMoveRect.Y;
                    }
                }
                if (MoveRightTop)
                {
                    if (DrawLineRect.X + DrawLineRect.Width + (e.X - DownP.X) <= DrawImageRect.Right)
                    {
                        if (DrawLineRect.Width + (e.X - DownP.X) < MinSpacing)
                        {
                            return;
                        }
                        TempMoveRect.Width = DrawLineRect.Width + (e.X - DownP.X);
                        TempMoveRect.X = DrawLineRect.X;
                    }
                    if (DownP.Y + (e.Y - DownP.Y) >= DrawImageRect.Top)
                    {
                        if (DrawLineRect.Bottom - (DownP.Y + (e.Y - DownP.Y)) < MinSpacing)
                        {
                            return;
                        }

                        TempMoveRect.Y = DownP.Y + (e.Y - DownP.Y);
                        TempMoveRect.Height = DrawLineRect.Bottom - TempMoveRect.Y;
                    }
                }
                if (MoveLeftBottom)
                {
                    if (DownP.X + (e.X - DownP.X) >= DrawImageRect.Left)
                    {
                        if (DrawLineRect.Right - (DownP.X + (e.X - DownP.X)) < MinSpacing)
                        {
                            return;
                        }

                        TempMoveRect.X = DownP.X + (e.X - DownP.X);
                        TempMoveRect.Width = DrawLineRect.Right - TempMoveRect.X;
                    }
                    if (DrawLineRect.Y + DrawLineRect.Height + (e.Y - DownP.Y) <= DrawImageRect.Bottom)
                    {
                        if (DrawLineRect.Height + (e.Y - DownP.Y) < MinSpacing)
                        {
                            return;
                        }
                        TempMoveRect.Height = DrawLineRect.Height + (e.Y - DownP.Y);
                        TempMoveRect.Y = DrawLineRect.Y;
                    }
                }
                if (MoveRightBottom)
                {
                    if (DrawLineRect.X + DrawLineRect.Width + (e.X - DownP.X) <= DrawImageRect.Right)
                    {
                        if (DrawLineRect.Width + (e.X - DownP.X) < MinSpacing)
                        {
                            return;
                        }
                        TempMoveRect.Width = DrawLineRect.Width + (e.X - DownP.X);
                        TempMoveRect.X = DrawLineRect.X;
                    }
                    if (DrawLineRect.Y + DrawLineRect.Height + (e.Y - DownP.Y) <= DrawImageRect.Bottom)
                    {
                        if (DrawLineRect.Height + (e.Y - DownP.Y) < MinSpacing)
                        {
                            return;
                        }
                        TempMoveRect.Height = DrawLineRect.Height + (e.Y - DownP.Y);
                        TempMoveRect.Y = DrawLineRect.Y;
                    }
                }
                // The frame keeps the pointer's offset inside it from mouse down (LX, TY), so its
                // new corner is the pointer minus that offset. Each axis moves only if the whole
                // committed width or height stays inside the preview; otherwise that axis keeps
                // its last position.
                if (MoveAll)
                {
                    if (DownP.X + (e.X - DownP.X) - LX >= DrawImageRect.Left)
                    {
                        if (DownP.X + (e.X - DownP.X) - LX + DrawLineRect.Width <= DrawImageRect.Right)
                        {
                            TempMoveRect.X = DownP.X + (e.X - DownP.X) - LX;
                        }
                    }
                    if (DownP.Y + (e.Y - DownP.Y) - TY >= DrawImageRect.Top)
                    {
                        if (DownP.Y + (e.Y - DownP.Y) - TY + DrawLineRect.Height <= DrawImageRect.Bottom)
                        {
                            TempMoveRect.Y = DownP.Y + (e.Y - DownP.Y) - TY;
                        }
                    }
                }

                // Refresh paints immediately instead of waiting like Invalidate, so the frame
                // keeps up with the pointer.
                Refresh();
            }
        }

        private void CropEdit_MouseDown(object sender, MouseEventArgs e)
        {
             //鼠标按下
            IsMouDown = true;
            // Testing both the hit area and the cursor makes the mode match what the hover showed.
            // The preview test also covers the handles, but over a handle the hover sets a
            // different cursor.
            if (DrawImageRect.Contains(e.Location) && this.Cursor == Cursors.SizeAll)
            {
                MoveAll = true;
            }
            if (LeftTopRect.Contains(e.Location) && this.Cursor == Cursors.SizeNWSE)
            {
                MoveLeftTop = true;
            }
            if (RightBottomRect.Contains(e.Location) && this.Cursor == Cursors.SizeNWSE)
            {
                MoveRightBottom = true;
            }
            if (RightTopRect.Contains(e.Location) && this.Cursor == Cursors.SizeNESW)
            {
                MoveRightTop = true;
            }
            if (LeftBottomRect.Contains(e.Location) && this.Cursor == Cursors.SizeNESW)
            {
                MoveLeftBottom = true;
            }
            if (TopRect.Contains(e.Location) && this.Cursor == Cursors.SizeNS)
            {
                MoveTop = true;
            }
            if (BottomRect.Contains(e.Location) && this.Cursor == Cursors.SizeNS)
            {
                MoveBottom = true;
            }
            if (LeftRect.Contains(e.Location) && this.Cursor == Cursors.SizeWE)
            {
                MoveLeft = true;
            }
            if (RightRect.Contains(e.Location) && this.Cursor == Cursors.SizeWE)
            {
                MoveRight = true;
            }
            // These are the pointer's offsets from the frame's top-left at press time, used by the
            // move-all drag. They can be negative, or larger than the frame, when the press lands
            // in the preview outside the frame.
            DownP = e.Location;

            
            TY = DownP.Y - TempMoveRect.Y;
            LX = DownP.X - TempMoveRect.X;
        }
        private int TY;
        private int LX;

        /// <summary>
        /// Frame as last applied or as set by ChaneYRect; Reset returns to it.
        /// </summary>
        private Rectangle ApplyRect;

        /// <summary>
        /// Every release, even one that dragged nothing, commits the live frame, records it and
        /// enables both buttons.
        /// </summary>
        private void CropEdit_MouseUp(object sender, MouseEventArgs e)
        {
            IsMouDown = false;
            MoveAll = false;
            MoveLeftTop = false;
            MoveRightBottom = false;
            MoveRightTop = false;
            MoveLeftBottom = false;
            MoveTop = false;
            MoveBottom = false;
            MoveLeft = false;
            MoveRight = false;
            TY = LX = 0;

            DrawLineRect = TempMoveRect;
            StepRectList.Add(DrawLineRect);

            Invalidate();
            // The event is raised without a null check, so a SetResetApplyBtn handler has to be
            // attached before the first mouse release.
            SetResetApplyBtn(true, true);
        }

        //传出改变后的Rectangle
        private void ChaneRect()
        {
            Rectangle MRect;
            // Frame position relative to the preview's top-left, in preview pixels.
            MRect = new Rectangle(DrawLineRect.X - DrawImageRect.X, DrawLineRect.Y - DrawImageRect.Y, DrawLineRect.Width, DrawLineRect.Height);
            //原始大小改变后的尺寸
            Rectangle OutRect = new Rectangle();
            // Offsets are taken relative to the preview and scaled by the width ratio across and
            // the height ratio down. For example, an 800-wide image in a 400-wide preview maps a
            // frame at x 50, width 100 to x 100, width 200.
            OutRect.X = UimageSize.Width * MRect.X / DrawImageRect.Width;
            OutRect.Y = UimageSize.Height * MRect.Y / DrawImageRect.Height;
            OutRect.Width = UimageSize.Width * MRect.Width / DrawImageRect.Width;
            OutRect.Height = UimageSize.Height * MRect.Height / DrawImageRect.Height;
            // The products are divided as integers and truncate. For example, with an 800-wide
            // image and a 342-wide preview, a width of 100 maps to 80000/342 = 233. The event is
            // skipped when nothing is subscribed.
            if (this.OutRect != null)
            {
                this.OutRect(fileInforObj, OutRect);
            }
        }

        /// <summary>
        /// Divides by UimageSize, so a non-null image must be set first; before that the size is
        /// zero and integer division throws. For example, an 800-wide image in a 400-wide preview
        /// at x 4 maps a source x of 100 to 4 + 400*100/800 = 54. It raises neither OutRect nor
        /// SetResetApplyBtn.
        /// </summary>
        public void ChaneYRect(Rectangle YRect)
        {
            // Inverse of ChaneRect, also using the width and height ratios. The result becomes
            // ApplyRect, so Reset returns to this rectangle.
            Rectangle MRect = new Rectangle(DrawImageRect.X + DrawImageRect.Width * YRect.X / UimageSize.Width, DrawImageRect.Y + DrawImageRect.Height * YRect.Y / UimageSize.Height, DrawImageRect.Width * YRect.Width / UimageSize.Width, DrawImageRect.Height * YRect.Height / UimageSize.Height);
            TempMoveRect = MRect;
            DrawLineRect = MRect;
            ApplyRect = DrawLineRect;
            Refresh();
        }

        /// <summary>
        /// Reports whether the host's reset and apply controls should be enabled. Mouse up enables
        /// both, and Reset and Apply disable both.
        /// </summary>
        public event SetResetApplyBtnDel SetResetApplyBtn;
        public delegate void SetResetApplyBtnDel(bool Reset, bool Applay);

        /// <summary>
        /// Drops unapplied changes by restoring the applied frame, then reports that frame through
        /// OutRect.
        /// </summary>
        public void Reset()
        {
            DrawLineRect = ApplyRect;
            TempMoveRect = ApplyRect;
            
            Invalidate();
            ChaneRect();

            SetResetApplyBtn(false, false);
        }

        /// <summary>
        /// Makes the live frame the applied one and reports it in source pixels. It does not
        /// repaint, since the frame on screen is already this rectangle.
        /// </summary>
        public void Apply()
        {
            ApplyRect = TempMoveRect;
            DrawLineRect = TempMoveRect;
            ChaneRect();

            SetResetApplyBtn(false, false);
        }

        /// <summary>
        /// Win32 call that moves the system pointer to screen coordinates x, y and returns false if
        /// it fails.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetCursorPos", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool SetCursorPos(int x, int y);     
	}
}
