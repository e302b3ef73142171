/*
 * A list-item control that paints one of three background images by selection and hover state,
 * draws a shortened, centered title and a scaled thumbnail, and hosts a setup button, a delete
 * button, a panel and a hidden browser. When the mouse enters the item or its panel, it raises
 * RefishAll, captures the mouse, shows the buttons and raises SteupShow. The capture keeps move
 * messages flowing to DefWndProc, which releases it once the pointer is outside the item or over a
 * button. MouseLeave on the item and on its children hides the buttons only when the pointer
 * really lies outside the display rectangle. Button clicks are passed on as SteupItem and DelItem,
 * and assigning StencilObj raises GetInfo.
 */
using DRM.FaceManager;
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.WebListView
{
    /// <summary>
    /// IsSelected and IsEnter together choose the background in WebItem_Paint. Button visibility is
    /// set by the mouse handlers and by SetSteupShow.
    /// </summary>
    public class WebItem : UserControl
    {
        public const int WM_MOUSEMOVE = 0x0200;   //鼠标移动消息，客户区  
        private const int WM_LBUTTONDOWN = 0x201;   //鼠标左键按下消息

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 弹出信息委托
        /// </summary>
        /// <param name="sender"></param>
        public delegate void SteupItemDel(object sender);
        /// <summary>
        /// 删除信息委托
        /// </summary>
        /// <param name="sender"></param>
        public delegate void DelItemDel(object sender);

        /// <summary>
        /// 设置是否显示删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="IsShow"></param>
        public delegate void SteupShowDel(object sender, bool IsShow);

        /// <summary>
        /// 获取对象信息
        /// </summary>
        /// <param name="sender">本身</param>
        /// <param name="FileInforObj"></param>
        public delegate void GetInfoDel(object sender, object FileInforObj);

        public delegate void RefishAllDel(object senderj);

        /// <summary>
        /// Sets both buttons together and ignores SetShowDelBtn, so a caller can show the delete
        /// button even where hovering would not.
        /// </summary>
        public void SetSteupShow(bool IsShow)
        {
            SteupBtn.Visible = IsShow;
            DelBtn.Visible = IsShow;

        }
        /// <summary>
        /// 鼠标跳入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebItem_MouseEnter(object sender, System.EventArgs e)
        {
            if (RefishAll != null)
            {
                this.RefishAll(this);
            }
            // Capturing sends every later mouse move to this control, even outside its bounds, so
            // DefWndProc can see the pointer leave and release the capture.
            SetCapture(this.Handle);
            IsEnter = true;
            SteupBtn.Visible = true;
            // On hover the delete button appears only when SetShowDelBtn is true; the setup button
            // always appears.
            if (SetShowDelBtn)
            {
                DelBtn.Visible = true;
            }
            if (SteupShow != null)
            {
                SteupShow(this, true);
            }
            // Refresh repaints at once, so the MouseEnter background replaces the default one
            // without waiting.
            this.Refresh();
        }

        /// <summary>
        /// 鼠标调出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebItem_MouseLeave(object sender, System.EventArgs e)
        {
            // Moving onto a child button or the panel also raises MouseLeave on the item, so the
            // pointer position is checked and the buttons stay visible while it is still inside.
            // DisplayRectangle is in client coordinates, which matches PointToClient.
            Point ps = PointToClient(Control.MousePosition);
            Rectangle r = this.DisplayRectangle;

            if (!r.Contains(ps))
            {
                SteupBtn.Visible = false;
                DelBtn.Visible = false;
                IsEnter = false;
                this.Refresh();
            }
        }

        /// <summary>
        /// Read only when the mouse enters. It is false by default, so the delete button stays
        /// hidden on hover unless a caller turns it on.
        /// </summary>
        private bool setShowDelBtn = false;
        public bool SetShowDelBtn
        {
            get { return setShowDelBtn; }
            set { setShowDelBtn = value; }
        }

        public event SteupItemDel SteupItem;     //更改信息事件
        public event DelItemDel DelItem;        //删除事件
        public event SteupShowDel SteupShow;    //设置增加删除按钮显示
        public event GetInfoDel GetInfo;        //获取对象信息
        /// <summary>
        /// Raised at the start of every mouse entry, before this item captures the mouse and shows
        /// its buttons.
        /// </summary>
        public event RefishAllDel RefishAll;

        /// <summary>
        /// 实体 Stencil 对象
        /// </summary>
        private object stencilObj = null;
        /// <summary>
        /// Every assignment raises GetInfo with the new value, including the one in the
        /// parameterized constructor. Handlers attached after construction therefore see only later
        /// assignments.
        /// </summary>
        public object StencilObj
        {
            get { return stencilObj; }
            set
            {
                stencilObj = value;
                if (GetInfo != null)
                {
                    GetInfo(this, stencilObj);
                }
            }
        }

        private string title = null;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                // Invalidate queues a repaint, so the new title is drawn by WebItem_Paint.
                Invalidate();
            }
        }

        public IntPtr PlayIntPtr
        {
            get;
            set;
        }

        private bool showWebBro = true;
        /// <summary>
        /// 是否显示webBro
        /// </summary>
        public bool ShowWebBro
        {
            get { return showWebBro; }
            set
            {
                showWebBro = value;
                // The browser is hidden whatever the value; only PlayPanel follows it.
                this.WebBro.Visible = false;
                PlayPanel.Visible = value;
            }
        }

        /// <summary>
        /// 背景图片
        /// </summary>
        private System.Drawing.Image BackImage;
        private ControlImage background = null;
        /// <summary>
        /// 背景图片类
        /// </summary>
        public ControlImage Background
        {
            get { return background; }
            set { background = value; }
        }

        private Bitmap templateImage = null;
        public Bitmap TemplateImage
        {
            get { return templateImage; }
            set { templateImage = value; }
        }

        private string url = null;
        /// <summary>
        /// 播放地址
        /// </summary>
        public string Url
        {
            get { return url; }
            set
            {
                url = value;
                // The Uri constructor throws for a null or relative string, and by that point url
                // has already been stored.
                WebBro.Url = new Uri(url, UriKind.Absolute);
            }
        }


        public WebItem()
        {
            InitializeComponent();
        }
        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Obj">对象实例</param>
        /// <param name="RectArr">显示区域集合</param>
        /// <param name="ItemSize"></param>
        /// <param name="BackImage">背景图</param>
        public WebItem(object Obj, ArrayList RectArr, Size ItemSize, Image BackImage, Image SelbackImage)
            : this()
        {
            FaceOption.LoadFaceForControl(this);

            this.StencilObj = Obj;
            SteupBtn.Parent = this;
            PlayPanel.Parent = this;
            this.SelBackImage = SelbackImage;
            this.BackImage = BackImage;

            // RectArr needs at least three entries, and the third must be a boxed Rectangle or the
            // cast throws. Its Y position and width place the title; WebItem_Paint replaces its X
            // by centering.
            TitleRect = (Rectangle)RectArr[2];
            // Leaving a child runs the same position check as leaving the item, so the buttons
            // hide when the pointer exits through a child.
            SteupBtn.MouseLeave += new EventHandler(WebItem_MouseLeave);
            DelBtn.MouseLeave += new EventHandler(WebItem_MouseLeave);
            PlayPanel.MouseLeave += new EventHandler(WebItem_MouseLeave);
        }

        #endregion

        #region 按钮操作事件

        /// <summary>
        /// 弹出编辑层事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SteupBtn_Click(object sender, System.EventArgs e)
        {
            if (SteupItem != null)
            {
                SteupItem(this);

            }
            // The setup button hides after the handlers run, even if the pointer is still over it.
            SteupBtn.Visible = false;
        }

        #endregion

        /// <summary>
        /// 绘制事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebItem_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Rectangle borderRect = new Rectangle(0, 0, Width, Height); //整体区域

            #region 选择中
            // Selection wins over hover, and hover wins over the default state. With no Background
            // set, no image is drawn and only the control's back colour shows.
            if (IsSelected)
            {
                // Each state tests the image that it draws.
                if (Background != null && Background.Selected != null)
                {
                    g.DrawImage(Background.Selected, borderRect);
                }
            }
            else if (IsEnter)
            {
                if (Background != null && Background.MouseEnter != null)
                {
                    g.DrawImage(Background.MouseEnter, borderRect);
                }
            }
            else
            {
                if (Background != null && Background.Default != null)
                {
                    g.DrawImage(Background.Default, borderRect);
                }
            }
            #endregion

            #region 设置标签框内文字

            if (Title != string.Empty)
            {
                Font drawFont = new Font("Microsoft Sans Serif", 8);

                SolidBrush drawBrush = new SolidBrush(Color.Black);

                //使文字不超出显示区域
                Graphics gs = CreateGraphics();

                string str = Title;
                SizeF strSize = g.MeasureString(str, drawFont);
                string ss = str;
                // Characters are dropped from the end until the text plus "..." fits TitleRect's
                // width, or until the text runs out. For example, with a 100-pixel area and a
                // title measuring 130, letters go one at a time until the remainder with "..."
                // measures 100 or less.
                if (strSize.Width > TitleRect.Width)
                {
                    while (gs.MeasureString(ss + "...", drawFont).Width > TitleRect.Width && ss != "")
                        ss = ss.Remove(ss.Length - 1);

                    ss += "...";
                }
                gs.Dispose();

                SizeF fsize = g.MeasureString(ss, drawFont);
                PointF lpos = (PointF)TitleRect.Location;
                // The text is centered across the whole control width, not inside TitleRect; only
                // the Y comes from TitleRect. With Width 150 and text 60 pixels wide, X is 45.
                // Text as wide as the area is centered using the area's width instead.
                if (fsize.Width < TitleRect.Width)
                {
                    lpos.X = (this.Width - fsize.Width) / 2; ;
                }
                else
                {
                    lpos.X = (this.Width - TitleRect.Width) / 2;
                }


                e.Graphics.DrawString(ss, drawFont, drawBrush, lpos);

                drawFont.Dispose();
                drawBrush.Dispose();
            }
            #endregion
            #region 画缩略图
            if (TemplateImage != null)
            {
                // Drawn last, so the thumbnail covers the background and any title it overlaps.
                // The whole source image is scaled into a fixed 210 by 172 rectangle at (8, 7) and
                // clipped to the control.
                g.DrawImage(TemplateImage, new Rectangle(8, 7, 210, 172), 0, 0, TemplateImage.Width, TemplateImage.Height, GraphicsUnit.Pixel);
            }
            #endregion
        }

        #region 内部项
        /// <summary>
        /// Set only by the parameterized constructor; with the parameterless one it stays an empty
        /// rectangle.
        /// </summary>
        private Rectangle TitleRect;    //标题区域

        public Image SelBackImage { get; set; }//选中状态背景图

        public bool IsEnter { get; set; }//鼠标在上方

        #endregion

        private void WebItem_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Last pointer position decoded from WM_MOUSEMOVE, in client coordinates; MoveP holds the
        /// same point after conversion to screen coordinates.
        /// </summary>
        private int cxClient;//鼠标坐标
        private int cyClient;
        private System.Drawing.Point MoveP;//鼠标坐标点

        /// <summary>
        /// 按钮删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelBtn_Click(object sender, System.EventArgs e)
        {
            if (DelItem != null)
            {
                DelItem(this);
            }
        }
        /// <summary>
        /// 获取超过65535的数的高位
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private int HiWord(int number)
        {
            // A set sign bit means a negative y, which happens while the mouse is captured and the
            // pointer is above the control. The arithmetic shift keeps the sign: 0xFFF60050 gives
            // -10, while 0x00780050 gives 120.
            if ((number & 0x80000000) == 0x80000000)
            {
                return (number >> 16);
            }
            else
            {
                return (number >> 16) & 0xffff;
            }
        }
        /// <summary>
        /// 获取超过65535的数的第位
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private int LoWord(int number)
        {
            // The low word is a signed 16-bit value, negative when above 0x7FFF. For example,
            // 0xFFF6 (65526) gives 65526 - 65536 = -10, while 120 stays 120. The second test is
            // always true after masking.
            if ((number & 0xffff) > 0x7fff && (number & 0xffff) <= 0xffff )
            {
                return (number & 0xffff) - 0x10000;

            }
            else
            {
                return number & 0xffff;
            }
        }
        /// <summary>
        /// 重写DefWndProc以获取鼠标消息
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            // Neither left-button-down nor mouse-move messages reach base.DefWndProc here.
            // WM_LBUTTONDOWN is dropped, and every WM_MOUSEMOVE branch ends in break or return.
            // All other messages get the default handling.
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN://鼠标左键按下 
                    break;
                case WM_MOUSEMOVE:
                    if (IsEnter)
                    {
                        // LParam carries x in the low word and y in the high word. Both are signed
                        // client coordinates and can be negative while the mouse is captured.
                        this.cxClient = LoWord((int)m.LParam.ToInt64());
                        this.cyClient = HiWord((int)m.LParam.ToInt64());
                        MoveP = new System.Drawing.Point(this.cxClient, this.cyClient);
                        MoveP = this.PointToScreen(MoveP);
                        Rectangle r = this.RectangleToScreen((this.DisplayRectangle)); //获取控件的绝对位置

                        Rectangle rDelBtn = this.RectangleToScreen((DelBtn.Bounds)); //获取控件的绝对位置
                        Rectangle rSteupBtn = this.RectangleToScreen((this.SteupBtn.Bounds)); //获取控件的绝对位置

                        // The capture is kept while the pointer is over the item but not over
                        // either button. Otherwise it is released, so the buttons or the window
                        // under the pointer receive mouse input again.
                        if (r.Contains(MoveP) && (!rDelBtn.Contains(MoveP)) && (!rSteupBtn.Contains(MoveP)))
                        {
                          
                            break;

                        }
                        else
                        {
                            ReleaseCapture();
                            return;
                        }


                    }
                    else
                    {
                       
                        break;//让消息顺利被处理   
                    }

                default://自己不定义的消息，交给基类去处理   
                    base.DefWndProc(ref m);
                    break;
            }
        }
        #region share api
 
        /// <summary>
        /// Called by both mouse-enter handlers so that moves outside the control still arrive here
        /// as WM_MOUSEMOVE.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetCapture(IntPtr handle);    //设置鼠标捕获  



        /// <summary>
        /// Called from DefWndProc once the pointer leaves the item or reaches a button.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ReleaseCapture();    //释放鼠标捕获  
        #endregion

        private void WebBro_Validated(object sender, EventArgs e)
        {

        }

        private void WebBro_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        private void PlayPanel_MouseEnter(object sender, EventArgs e)
        {
            // Works like WebItem_MouseEnter, but also moves the browser to Top 100 and does not
            // repaint. It shows the buttons when the pointer arrives over the panel rather than
            // over the item's own surface.
            WebBro.Top = 100;
            if (RefishAll != null)
            {
                this.RefishAll(this);
            }
            SetCapture(this.Handle);
            IsEnter = true;

            SteupBtn.Visible = true;
            if (SetShowDelBtn)
            {
                DelBtn.Visible = true;
            }
            if (SteupShow != null)
            {
                SteupShow(this, true);
            }
        }

        private void WebItem_Resize(object sender, EventArgs e)
        {
            // Only the panel is repainted on resize; the item's own surface is not invalidated
            // here.
            PlayPanel.Refresh();
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        public NewButton SteupBtn;
        public System.Windows.Forms.WebBrowser WebBro;
        public NewButton DelBtn;
        public System.Windows.Forms.Panel PlayPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser starts hidden with an empty relative Url, and both buttons start hidden
        /// until hover. PlayPanel is added first, which puts it at the front of the child z-order.
        /// DoubleBuffered reduces flicker from the Refresh calls in the mouse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.WebBro = new System.Windows.Forms.WebBrowser();
            this.PlayPanel = new System.Windows.Forms.Panel();
            this.DelBtn = new NewButton();
            this.SteupBtn = new NewButton();
            this.SuspendLayout();
            // 
            // WebBro
            // 
            this.WebBro.IsWebBrowserContextMenuEnabled = false;
            this.WebBro.Location = new System.Drawing.Point(27, 20);
            this.WebBro.MinimumSize = new System.Drawing.Size(20, 18);
            this.WebBro.Name = "WebBro";
            this.WebBro.ScriptErrorsSuppressed = true;
            this.WebBro.Size = new System.Drawing.Size(96, 72);
            this.WebBro.TabIndex = 8;
            this.WebBro.Url = new System.Uri("", System.UriKind.Relative);
            this.WebBro.Visible = false;
            this.WebBro.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WebBro_DocumentCompleted);
            // 
            // PlayPanel
            // 
            this.PlayPanel.Location = new System.Drawing.Point(27, 51);
            this.PlayPanel.Name = "PlayPanel";
            this.PlayPanel.Size = new System.Drawing.Size(96, 84);
            this.PlayPanel.TabIndex = 10;
            this.PlayPanel.MouseEnter += new System.EventHandler(this.PlayPanel_MouseEnter);
            // 
            // DelBtn
            // 
            this.DelBtn.BackColor = System.Drawing.Color.Transparent;
            this.DelBtn.Location = new System.Drawing.Point(3, 106);
            this.DelBtn.Name = "DelBtn";
            this.DelBtn.Size = new System.Drawing.Size(44, 21);
            this.DelBtn.TabIndex = 9;
            this.DelBtn.Visible = false;
            this.DelBtn.Click += new System.EventHandler(this.DelBtn_Click);
            // 
            // SteupBtn
            // 
            this.SteupBtn.BackColor = System.Drawing.Color.Transparent;
            this.SteupBtn.Location = new System.Drawing.Point(79, 106);
            this.SteupBtn.Name = "SteupBtn";
            this.SteupBtn.Size = new System.Drawing.Size(44, 21);
            this.SteupBtn.TabIndex = 6;
            this.SteupBtn.Visible = false;
            this.SteupBtn.Click += new System.EventHandler(this.SteupBtn_Click);
            // 
            // WebItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PlayPanel);
            this.Controls.Add(this.DelBtn);
            this.Controls.Add(this.WebBro);
            this.Controls.Add(this.SteupBtn);
            this.DoubleBuffered = true;
            this.Name = "WebItem";
            this.Size = new System.Drawing.Size(150, 138);
            this.Load += new System.EventHandler(this.WebItem_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WebItem_Paint);
            this.MouseEnter += new System.EventHandler(this.WebItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.WebItem_MouseLeave);
            this.Resize += new System.EventHandler(this.WebItem_Resize);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
