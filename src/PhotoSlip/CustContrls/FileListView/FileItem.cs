/*
 * Defines a tile control for a file list that shows a framed thumbnail, a truncated title and four
 * buttons: rotate left, rotate right, delete and settings. The buttons only update local rotation
 * or hover state and raise events carrying the item or its data object, so the owning list does
 * the real work. The tile's hover state decides which background image is painted. Raw left-button
 * window messages are turned into screen-coordinate drag events, with a snapshot of the tile as
 * the drag image. Two custom window messages let other code ask for a GetInfo refresh or push an
 * encoded image, which is rescaled into the thumbnail area.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using DRM.FaceManager;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;

namespace PhotoSlip.CustContrls.FileListView
{
    /// <summary>
    /// FileItem（文件单项控件）
    /// </summary>
    public class FileItem : UserControl
    {
        #region 设计器

        /// <summary>
        /// Holds designer-created components and is disposed with the control; the constructors
        /// never fill it.
        /// </summary>
        private IContainer components = null;

        public NewButton DelBtn;
        public NewButton LeftBtn;
        public NewButton RightBtn;
        public NewButton SteupBtn;
        private Label TitleLab;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TitleLab = new Label();
            this.SteupBtn = new NewButton();
            this.RightBtn = new NewButton();
            this.LeftBtn = new NewButton();
            this.DelBtn = new NewButton();
            this.SuspendLayout();
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = Color.Transparent;
            this.TitleLab.Location = new Point(78, 78);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new Size(53, 12);
            this.TitleLab.TabIndex = 5;
            this.TitleLab.Text = "TitleLab";
            // 
            // SteupBtn
            // 
            this.SteupBtn.BackColor = Color.Transparent;
            this.SteupBtn.Location = new Point(33, 93);
            this.SteupBtn.Name = "SteupBtn";
            this.SteupBtn.Size = new Size(44, 21);
            this.SteupBtn.TabIndex = 4;
            this.SteupBtn.Click += new EventHandler(this.SteupBtn_Click);
            // 
            // RightBtn
            // 
            this.RightBtn.BackColor = Color.Transparent;
            this.RightBtn.Location = new Point(12, 66);
            this.RightBtn.Name = "RightBtn";
            this.RightBtn.Size = new Size(44, 21);
            this.RightBtn.TabIndex = 3;
            this.RightBtn.Click += new EventHandler(this.RightBtn_Click);
            // 
            // LeftBtn
            // 
            this.LeftBtn.BackColor = Color.Transparent;
            this.LeftBtn.Location = new Point(12, 40);
            this.LeftBtn.Name = "LeftBtn";
            this.LeftBtn.Size = new Size(44, 21);
            this.LeftBtn.TabIndex = 2;
            this.LeftBtn.Click += new EventHandler(this.LeftBtn_Click);
            // 
            // DelBtn
            // 
            this.DelBtn.BackColor = Color.Transparent;
            this.DelBtn.Location = new Point(3, 93);
            this.DelBtn.Name = "DelBtn";
            this.DelBtn.Size = new Size(44, 21);
            this.DelBtn.TabIndex = 1;
            this.DelBtn.Click += new EventHandler(this.DelBtn_Click);
            // 
            // FileItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.SteupBtn);
            this.Controls.Add(this.RightBtn);
            this.Controls.Add(this.LeftBtn);
            this.Controls.Add(this.DelBtn);
            this.DoubleBuffered = true;
            this.Name = "FileItem";
            this.Size = new Size(150, 138);
            this.Load += new EventHandler(this.FileItem_Load);
            this.MouseEnter += new EventHandler(this.FileItem_MouseEnter);
            this.MouseLeave += new EventHandler(this.FileItem_MouseLeave);
            this.Move += new EventHandler(this.FileItem_Move);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region 委托和事件

        /// <summary>
        /// Receives the new rotation step, which LeftBtn_Click and RightBtn_Click keep in the range
        /// 0 to 3.
        /// </summary>
        public delegate void RotatStatDel(object sender, int x);

        public delegate void DelItemDel(object sender);

        public delegate void SteupItemDel(object sender, object FileInforObj);

        public delegate void GetInfoDel(object sender, object FileInforObj);

        public event RotatStatDel RotatStatu;

        public event DelItemDel DelItem;

        public event SteupItemDel SteupItem;

        /// <summary>
        /// Raised on load, after each rotation click, from RefreshThumImage and on a custom
        /// message, always passing PImageFile so subscribers can act on the item's data object.
        /// </summary>
        public event GetInfoDel GetInfo;

        #endregion

        #region 自定义属性
        /// <summary>
        /// Area inside the tile, in client pixels, where the thumbnail is centred; GetBmp also
        /// sizes the thumbnail bitmap from it.
        /// </summary>
        Rectangle thumImageRect = new Rectangle();

        /// <summary>
        /// 缩略图区域
        /// </summary>
        public Rectangle ThumImageRect
        {
            set
            {
                thumImageRect = value;
            }
            get
            {
                return thumImageRect;
            }
        }

        Image BackImage;

        Bitmap thumImage;

        /// <summary>
        /// 缩略图
        /// </summary>
        public Bitmap ThumImage
        {
            // Takes ownership of the assigned bitmap: GetBmp copies it into a new bitmap of the
            // thumbnail area and disposes it. The previous thumbnail is disposed only after the
            // new one exists, and Refresh repaints at once.
            set
            {
                Bitmap old = thumImage;
                GetBmp(out thumImage, (Bitmap)value);
                if (old != null)
                {
                    old.Dispose();
                }
                this.Refresh();
            }
            get
            {
                return this.thumImage;
            }
        }

        ControlImage background;

        /// <summary>
        /// 背景
        /// </summary>
        public ControlImage Background
        {
            get { return background; }
            set { background = value; }
        }

        /// <summary>
        /// Opaque data object given to the constructor and passed back to subscribers of GetInfo
        /// and SteupItem.
        /// </summary>
        object pImageFile;

        /// <summary>
        /// 产品信息类
        /// </summary>
        public object PImageFile
        {
            get { return pImageFile; }
        }

        string Title = string.Empty;

        /// <summary>
        /// 文件名
        /// </summary>
        /// <param name="filename"></param>
        public void SetTitle(string filename)
        {
            this.Title = filename;
            // Labels show at most 22 characters plus "...", so a 30-character name appears as its
            // first 22 characters followed by the dots; a null name throws here.
            TitleLab.Text = (this.Title.Length > 22) ? this.Title.Substring(0, 22) + "..." : this.Title;
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 无参
        /// </summary>
        public FileItem()
        {
            InitializeComponent();
            // The parameterless constructor sets fewer paint styles than the full constructor and
            // leaves PImageFile null and thumImageRect empty.
            FaceOption.LoadFaceForControl(this);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// FileItem
        /// </summary>
        /// <param name="ImageFileP">文件信息对象</param>
        /// <param name="RectArr">坐标集合</param>
        /// <param name="ItemSize">控件大小</param>
        /// <param name="BackImage">背景图片</param>
        public FileItem(object ImageFileP, ArrayList RectArr, Size ItemSize, Image BackImage)
        {
            InitializeComponent();

            FaceOption.LoadFaceForControl(this);
            // The paint styles, together with the empty OnPaintBackground, make OnPaint draw every
            // pixel itself into a double buffer, so the parent's background is not painted into
            // the tile.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            //绘制控件， 阻斯Parent控件背景绘画到当前控件
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            pImageFile = ImageFileP;
            Control ctrl = this;
            // Assigns the parent of every child control in one statement; each is already in
            // Controls from InitializeComponent.
            DelBtn.Parent = LeftBtn.Parent = RightBtn.Parent = SteupBtn.Parent = TitleLab.Parent = ctrl;
            // Only the first element of RectArr is read, and it must be a boxed Rectangle or the
            // cast throws.
            thumImageRect = (Rectangle)RectArr[0];

            // Child controls forward their enter and leave events to the tile's handlers so hover
            // is tracked over the whole tile, including its buttons.
            DelBtn.MouseLeave += new EventHandler(FileItem_MouseLeave);
            LeftBtn.MouseLeave += new EventHandler(FileItem_MouseLeave);
            RightBtn.MouseLeave += new EventHandler(FileItem_MouseLeave);
            SteupBtn.MouseLeave += new EventHandler(FileItem_MouseLeave);
            TitleLab.MouseLeave += new EventHandler(FileItem_MouseLeave);

            DelBtn.MouseEnter += new EventHandler(FileItem_MouseEnter);
            LeftBtn.MouseEnter += new EventHandler(FileItem_MouseEnter);
            RightBtn.MouseEnter += new EventHandler(FileItem_MouseEnter);
            SteupBtn.MouseEnter += new EventHandler(FileItem_MouseEnter);
            TitleLab.MouseEnter += new EventHandler(FileItem_MouseEnter);
            // Builds the first hover buffer at the designer size of 150 by 138.
            Painbackimage();
        }

        /// <summary>
        /// FileItem离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FileItem_MouseLeave(object sender, EventArgs e)
        {
            //全局

            Point MousePoint = this.PointToClient(Control.MousePosition);
            // Leaving the tile for one of its own buttons also raises MouseLeave, so hover is
            // cleared only when the pointer really lies outside the tile.
            if (!this.DisplayRectangle.Contains(MousePoint))
            {
                IsEnter = false;

                Painbackimage();
                this.Invalidate();
            }
        }

        /// <summary>
        /// FileItem进入             
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FileItem_MouseEnter(object sender, EventArgs e)
        {
            IsEnter = true;
            Painbackimage();
            this.Invalidate();
        }

        /// <summary>
        /// 旋转状态
        /// </summary>
        public int RotationStatus
        {
            // Each step is a quarter turn counted by the buttons below; the setter itself does not
            // check the range or repaint.
            set { rotationStatus = value; }
            get { return rotationStatus; }
        }
        int rotationStatus = 0;
        #endregion
        #region "按钮事件"
        /// <summary>
        /// 左旋转按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LeftBtn_Click(object sender, EventArgs e)
        {
            // Steps backward and wraps, so 0 becomes 3, then 2, 1 and back to 0.
            if (RotationStatus == 0)
            {
                RotationStatus = 3;
            }
            else
            {
                RotationStatus--;
            }
            // Subscribers receive the rotation first and GetInfo afterwards, so a GetInfo handler
            // can already read the new RotationStatus.
            if (RotatStatu != null)
            {
                RotatStatu(this, RotationStatus);
            }
            if (GetInfo != null)
            {
                GetInfo(this, PImageFile);
            }
        }

        /// <summary>
        /// 右旋转按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RightBtn_Click(object sender, EventArgs e)
        {
            // Steps forward and wraps, so 3 becomes 0.
            if (RotationStatus == 3)
            {
                RotationStatus = 0;
            }
            else
            {
                RotationStatus++;
            }
            if (RotatStatu != null)
            {
                RotatStatu(this, RotationStatus);
            }
            if (GetInfo != null)
            {
                GetInfo(this, PImageFile);
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DelBtn_Click(object sender, EventArgs e)
        {
            if (DelItem != null)
            {
                DelItem(this);
            }
        }
        /// <summary>
        /// 设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SteupBtn_Click(object sender, EventArgs e)
        {
            // The settings handler runs before hover is cleared; Refresh then repaints at once
            // rather than waiting for the next paint message.
            if (SteupItem != null)
            {
                SteupItem(this, PImageFile);
            }
            IsEnter = false;
            Painbackimage();
            this.Refresh();
        }
        #endregion

        #region 绘图相关
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Clears to white first, so areas not covered by the background images stay white
            // instead of holding stale pixels.
            g.Clear(Color.White);
            Rectangle r = new Rectangle(0, 0, Width, Height);
            // Hover chooses the Selected image and otherwise the Default image; either may be
            // missing, leaving only the white fill.
            if (IsEnter)
            {
                if (Background != null && Background.Selected != null)
                {
                    g.DrawImage(Background.Selected, r);
                }
            }
            else
            {
                if (Background != null && Background.Default != null)
                {
                    g.DrawImage(Background.Default, r);
                }
            }
            if (ThumImage != null)
            {
                // Drawn last, on top of the background; GetBmp has already made the thumbnail the
                // size of thumImageRect, so no scaling happens here.
                g.DrawImage(ThumImage, thumImageRect);
            }
        }
        /// <summary>
        /// Left empty on purpose: OnPaint covers the whole client area, and skipping the separate
        /// background pass avoids flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        Graphics g;
        Rectangle TitleRect;

        Bitmap tempbackimage;
        /// <summary>
        /// 缓冲图片
        /// </summary>
        public Bitmap Tempbackimage
        {
            get { return tempbackimage; }
            set { tempbackimage = value; }
        }
        /// <summary>
        /// 绘制背景图片
        /// </summary>
        public void Painbackimage()
        {
            if (tempbackimage != null)
            {
                // The Graphics in g belongs to the old buffer, so it is disposed together with it
                // before a new pair is made.
                this.g.Dispose();
                tempbackimage.Dispose();
            }
            // The buffer follows the current control size; a width or height of zero makes the
            // Bitmap constructor throw.
            tempbackimage = new Bitmap(this.Width, this.Height);
            this.g = Graphics.FromImage(tempbackimage);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.Clear(Color.Transparent);
            if (IsEnter)
            {
                Rectangle r = new Rectangle(0, 0, Width, Height);
                // The buffer stays transparent unless the tile is hovered and Background supplies
                // a MouseEnter image.
                if (Background != null && Background.MouseEnter != null)
                {
                    g.DrawImage(Background.MouseEnter, r);
                }
            }
        }
        #endregion

        #region UIP
        /// <summary>
        /// 是否鼠标在控件中放下
        /// </summary>
        public bool IsMouseDown
        {
            set
            {
                // The setter repaints, while OnMouseDown writes the field directly and does not.
                isMouseDown = value;
                this.Invalidate();
            }
            get { return isMouseDown; }
        }

        bool isMouseDown;
        bool isMouseMove;
        /// <summary>
        /// 鼠标在控件中放下重载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // isMouseMove is reset on each press; the drag events are driven from DefWndProc
            // instead.
            isMouseDown = true;
            isMouseMove = false;
        }
        /// <summary>
        /// 鼠标离开重载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsEnter = false;
            this.Invalidate();
        }
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FileItem_Load(object sender, EventArgs e)
        {
            if (GetInfo != null)
            {
                GetInfo(this, PImageFile);
            }
        }
        /// <summary>
        /// 鼠标进入重载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            IsEnter = true;
            this.Invalidate();
        }
        /// <summary>
        /// 制作缩略图
        /// </summary>
        /// <param name="OutBmp">修改后的图片</param>
        /// <param name="Uimage">用户图片</param>
        public void GetBmp(out Bitmap OutBmp, Bitmap Uimage)
        {
            // Fits the source inside rec while keeping its aspect ratio, then centres the result
            // on a transparent canvas the size of rec. The source bitmap is disposed at the end.
            Rectangle rec = this.thumImageRect;
            int CHGwidth = 0;
            int CHGheight = 0;
            //----用户图片尺寸大于控件铺助框尺寸 需计算缩放系数----//
            if ((Uimage.Width > rec.Width) || (Uimage.Height > rec.Height))
            {
                //宽大于高
                if (Uimage.Width > Uimage.Height)
                {
                    CHGwidth = rec.Width; //宽等于辅助框宽
                    CHGheight = (CHGwidth * Uimage.Height) / Uimage.Width;//高等于高等于 （宽*系数）
                    //----高大于辅助框的高，需计算缩放系数----//
                    if (CHGheight > rec.Height)
                    {
                        CHGheight = rec.Height;
                        // Integer division truncates, so the scaled side may be one pixel short of
                        // the exact ratio.
                        CHGwidth = (CHGheight * Uimage.Width) / Uimage.Height;
                    }
                }
                else //高大于宽
                {
                    // Square images also come here. For example, 300 by 400 in 120 by 90 gives
                    // height 90 and width 90 * 300 / 400 = 67, which later centres at x = (120 -
                    // 67) / 2 = 26.
                    CHGheight = rec.Height;
                    CHGwidth = (CHGheight * Uimage.Width) / Uimage.Height;
                    if (CHGwidth > rec.Width)
                    {
                        CHGwidth = rec.Width;
                        CHGheight = (CHGwidth * Uimage.Height) / Uimage.Width;
                    }
                }
            }
            else//无需压缩图片的尺寸
            {
                CHGwidth = Uimage.Width;
                CHGheight = Uimage.Height;
            }
            //获得用户图片的压缩比 图片 
            Bitmap CompressionBmp = new Bitmap(CHGwidth, CHGheight); //压缩后图片
            Graphics CompressionGraphics = System.Drawing.Graphics.FromImage(CompressionBmp);
            CompressionGraphics.DrawImage(Uimage, new Rectangle(0, 0, CHGwidth, CHGheight), 0, 0, Uimage.Width, Uimage.Height, GraphicsUnit.Pixel);
            CompressionGraphics.Dispose();

            //---画图坐标 x,y
            Rectangle CutImageRect = new Rectangle();
            int CutImagex, CutImagey;//缩略图辅助框坐标
            CutImagex = CutImagey = 0;
            CutImageRect.Width = CompressionBmp.Width;
            CutImageRect.Height = CompressionBmp.Height;
            // Centring offsets are half the leftover space, truncated, so an odd leftover puts the
            // extra pixel on the right or bottom.
            CutImagex = (rec.Width - CutImageRect.Width) / 2;
            CutImagey = (rec.Height - CutImageRect.Height) / 2;
            CutImageRect.X = CutImagex;
            CutImageRect.Y = CutImagey;
            OutBmp = new Bitmap(rec.Width, rec.Height);
            Graphics cutImageGraphics = System.Drawing.Graphics.FromImage(OutBmp);
            cutImageGraphics.DrawImage(CompressionBmp, CutImageRect, 0, 0, CutImageRect.Width, CutImageRect.Height, GraphicsUnit.Pixel);
            cutImageGraphics.Dispose();
            CompressionBmp.Dispose();
            // The caller's bitmap is disposed here, so the ThumImage setter and the custom image
            // message must not use it afterwards.
            Uimage.Dispose();
        }

        Point MoveP;

        Point DownP;

        Point UpP;

        Bitmap BackImg;

        public delegate void MoudrpDel(object sender, Point Point, Image PanBmp, int xL, int yL); //拖动事件    

        public event MoudrpDel Moudrp;

        public delegate void MouDownDel(object sender, System.Drawing.Point Point); //拖动开始事件

        public event MouDownDel MouDown;

        public delegate void MouUpDel(object sender, System.Drawing.Point Point); //拖动结束事件

        public event MouUpDel MouUp;

        /// <summary>
        /// 捕获鼠标
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImportAttribute("User32.dll")]
        public static extern IntPtr SetCapture(IntPtr handle);

        /// <summary>
        /// 释放鼠标捕获
        /// </summary>
        /// <returns></returns>
        [DllImportAttribute("User32.dll")]
        public static extern Boolean ReleaseCapture();

        /// <summary>
        /// Last move position in client pixels, decoded from the message LParam before it is
        /// converted to screen coordinates.
        /// </summary>
        private int cxClient;  //鼠标根据FLashList的x
        private int cyClient;  //鼠标根据FLashList的y

        private const int WM_LBUTTONDOWN = 0x0201;

        private const int WM_LBUTTONUP = 0x0202;

        public const int WM_MOUSEMOVE = 0x0200;

        public bool IsEnter;

        /// <summary>
        /// Custom message numbers the tile answers; senders and tile must agree on them.
        /// </summary>
        private const int WM_CHANGLE_MESSAGE = 1124;
        private const int WM_FINISHBMP_MESSAGE = 1125;

        /// <summary>
        /// 把LPARAM转换为整数 高字节
        /// </summary>
        /// <returns></returns>
        private int HiWord(int number)
        {
            // The x coordinate sits in the low 16 bits and the y coordinate in the high 16 bits.
            // When the sign bit is set, the arithmetic shift keeps the sign, so 0xFFF60020 gives
            // -10 for a point above the client area.
            if ((number & 0x80000000) == 0x80000000)
                return (number >> 16);
            else
                return (number >> 16) & 0xffff;
        }

        /// <summary>
        /// 把LPARAM转换为整数 低字节
        /// </summary>
        /// <returns></returns>
        private int LoWord(int number)
        {
            // A signed 16-bit value: above 0x7FFF it is negative, e.g. 0xFFF6 gives -10.
            if (((number & 0xffff) <= 0xffff) && ((number & 0xffff) > 0x7FFF))
                return (number & 0xffff) - 0x10000;
            else
                return (number & 0xffff);
        }

        /// <summary>
        /// 覆盖FORM WndProc事件
        /// </summary>
        /// <param name="m">消息</param>
        protected unsafe override void DefWndProc(ref Message m)
        {
            // Handled mouse messages end with break and never reach base.DefWndProc. Only unlisted
            // messages get default processing.
            switch (m.Msg)
            {
                case WM_MOUSEMOVE:  //左键移动

                    // Move events are raised only between a left press and its release. Each one
                    // passes the screen position, the snapshot taken on press, and the client
                    // offset of the press inside the tile.
                    if (IsMouseDown == true)
                    {
                        cxClient = this.LoWord((int)m.LParam.ToInt64());

                        cyClient = this.HiWord((int)m.LParam.ToInt64());
                        MoveP = new Point(cxClient, cyClient);
                        MoveP = this.PointToScreen(MoveP);
                        if (Moudrp != null)
                        {
                            Moudrp(this, MoveP, BackImg, DownP.X, DownP.Y);
                        }
                    }
                    break;
                case WM_LBUTTONDOWN: //左键按下
                    IsMouseDown = true;
                    // Mouse capture keeps move and button-up messages coming to the tile while the
                    // pointer is dragged outside it, so a drag always ends here.
                    SetCapture(this.Handle);
                    DownP = new Point(this.LoWord((int)m.LParam.ToInt64()), this.HiWord((int)m.LParam.ToInt64()));

                    Point P = this.PointToScreen(DownP);

                    if (MouDown != null)
                    {
                        MouDown(this, P);
                    }
                    // A fresh snapshot is taken on every press after MouDown runs, so it includes
                    // any repaint done by MouDown handlers; Moudrp receives it as the drag image.
                    BackImg = new Bitmap(this.Width, this.Height);
                    this.DrawToBitmap(BackImg, new Rectangle(0, 0, this.Width, this.Height));
                    break;

                case WM_LBUTTONUP: //左键松开
                    IsMouseDown = false;
                    // Capture is released before MouUp so that handlers work with normal mouse
                    // routing.
                    ReleaseCapture();

                    UpP = new Point(this.LoWord((int)m.LParam.ToInt64()), this.HiWord((int)m.LParam.ToInt64()));
                    Point UP = this.PointToScreen(UpP);
                    if (MouUp != null)
                    {

                        MouUp(this, UP);
                    }
                    if (BackImg != null)
                    {
                        // The snapshot belongs to the tile and is freed on release, so Moudrp
                        // handlers must not keep it past the drag.
                        BackImg.Dispose();
                    }
                    this.Cursor = Cursors.Default;
                    // Resets the cursor on the tile and on its grandparent, so the tile must sit
                    // two levels deep in a parent chain or this throws.
                    this.Parent.Parent.Cursor = Cursors.Default;
                    break;
                case WM_CHANGLE_MESSAGE:
                    IntPtr ip = m.WParam;
                    int i = ip.ToInt32();
                    // Only WParam 1 raises GetInfo. The message returns without default processing
                    // whatever its value.
                    if (i == 1)
                    {
                        if (GetInfo != null)
                        {
                            GetInfo(this, PImageFile);
                        }
                    }

                    return;
                case WM_FINISHBMP_MESSAGE:
                    // WParam gives the byte count and LParam points to that many bytes of encoded
                    // image data, which are copied into managed memory before the caller's buffer
                    // can change.
                    byte[] bts = new byte[m.WParam.ToInt32()];
                    byte* p0 = (byte*)(m.LParam);
                    for (int j = 0; j < bts.Length; j++)
                    {
                        bts[j] = *p0++;
                    }
                    MemoryStream ms = new MemoryStream();
                    ms.Flush();
                    ms.Position = 0;
                    ms.Write(bts, 0, bts.Length);
                    ms.Flush();
                    ms.Position = 0;
                    Bitmap btp = new Bitmap(ms);
                    // The ThumImage setter copies the decoded bitmap into a new thumbnail and
                    // disposes it, so the stream can be closed afterwards even though a
                    // stream-based Bitmap needs it while alive.
                    ThumImage = btp;
                    ms.Dispose();

                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Lets the owning list ask for the same GetInfo round trip that Load and the rotate
        /// buttons trigger.
        /// </summary>
        internal void RefreshThumImage()
        {
            if (GetInfo != null)
            {
                GetInfo(this, PImageFile);
            }
        }
        #endregion

        private void FileItem_Move(object sender, EventArgs e)
        {


        }
    }
}
