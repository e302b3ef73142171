/*
 * A panel that stands for one item in an HListView strip. It holds a thumbnail, a type code, a
 * selection flag and an attached object. Assigning ThumImage runs GetBmp, which makes a copy
 * scaled to fit the parent's ImageRect, stores where that copy sits centered inside ImageRect in
 * DrawImageRect, and disposes the source. The item therefore has to be placed in an HListView
 * before a thumbnail is assigned. Changing IsSelected invalidates the panel so it repaints.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.HListView
{
    class HlistItem:Panel
    {
        private Bitmap thumImage;
        private int itemType;
        private bool isSelected;
        private object fileInforObj;
        private bool IsPicDown;

        /// <summary>
        /// 现实的图片
        /// </summary>
        public Bitmap ThumImage
        {
            get
            {
                return thumImage;
            }
            set
            {
                // The assigned bitmap is consumed: GetBmp disposes it after copying, so callers
                // must not use it afterwards. The previous thumbnail is disposed once replaced.
                Bitmap old = thumImage;
                GetBmp(out thumImage, value);
                if (old != null)
                {
                    old.Dispose();
                }
            }
        }

        /// <summary>
        /// 是否是删除图片:1.加号添加按钮,2.显示图片
        /// </summary>
        public int ItemType
        {
            get { return itemType; }
            set { itemType = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The pressed flag follows the selection, and Invalidate queues a repaint so the
                // new state shows.
                IsPicDown = isSelected;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 储存显示的图片对象
        /// </summary>
        public object FileInforObj
        {
            get { return fileInforObj; }
            set { fileInforObj = value; }
        }
        /// <summary>
        /// 用来得到可用的矩形区域同时根据父窗体ListView中部件的大小调整图片在部件中的大小
        /// 具体为绘制图片时根据图片的比例进行计算,以此获得实际绘制的图片的矩形区域大小
        /// </summary>
        public Rectangle DrawImageRect
        {
            get;
            set;
        }

        public PictureBox tempPicBox = new PictureBox();
        public HlistItem()
        {
            //要在 OnPaint 方法中对整个客户区进行绘制时，就可以 使用 AllPaintingInWmPaint 样式。
            //它使系统不擦除控件的背景来减少闪烁，而不是在控件的OnPaint方法中采用双缓冲的方法。
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 通过原始图片转化成宽高符合要求的图片
        /// </summary>
        public void GetBmp(out Bitmap thumImage, Bitmap Uimage)
        {
            //图片显示区域
            HListView tem = (HListView)this.Parent;
            Rectangle DrawRectangle =tem.ImageRect;

            int iwidth, iheight;
            // Images are only shrunk, never enlarged, and both axes share one scale so the aspect
            // ratio is kept. Example: ImageRect 100x80 and a 400x200 image give width 100 and
            // height 100*200/400 = 50. Since 50 <= 80, the result is 100x50.
            if (Uimage.Width > DrawRectangle.Width || Uimage.Height > DrawRectangle.Height)//图片实际大小比显示大小大
            {
                if (Uimage.Width > Uimage.Height)
                {
                    iwidth = DrawRectangle.Width;
                    iheight = iwidth * Uimage.Height / Uimage.Width;
                    // When the first fit overflows on the other axis, the image is refit by that
                    // axis instead. Integer division rounds the other side down.
                    if (iheight > DrawRectangle.Height)
                    {
                        iheight = DrawRectangle.Height;
                        iwidth = iheight * Uimage.Width / Uimage.Height;
                    }
                }
                else
                {
                    iheight = DrawRectangle.Height;
                    iwidth = iheight * Uimage.Width / Uimage.Height;
                    if (iwidth > DrawRectangle.Width)
                    {
                        iwidth = DrawRectangle.Width;
                        iheight = iwidth * Uimage.Height / Uimage.Width;
                    }
                }
            }
            else//图片实际大小比显示大小小
            {
                iwidth = Uimage.Width;
                iheight = Uimage.Height;
            }

            thumImage = new Bitmap(iwidth, iheight);
            System.Drawing.Graphics oldg = System.Drawing.Graphics.FromImage(thumImage);
            oldg.DrawImage(Uimage, new Rectangle(0, 0, iwidth, iheight), 0, 0, Uimage.Width, Uimage.Height, System.Drawing.GraphicsUnit.Pixel);


            // Centers the thumbnail in ImageRect. In the 100x50 example the left offset is
            // (100-100)/2 = 0 and the top offset is (80-50)/2 = 15.
            DrawImageRect = new Rectangle(DrawRectangle.Left + (DrawRectangle.Width - thumImage.Width) / 2, DrawRectangle.Top + (DrawRectangle.Height - thumImage.Height) / 2, thumImage.Width, thumImage.Height);
            oldg.Dispose();
            Uimage.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The current thumbnail is disposed on every call, whatever the disposing flag, before
            // Panel releases the control.
            if (ThumImage != null) ThumImage.Dispose();
            base.Dispose(disposing);
        }
    }
}
