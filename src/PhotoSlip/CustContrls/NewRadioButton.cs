/*
 * A radio button that draws itself. It fills its background, draws one of eight bitmaps chosen by
 * checked, enabled, hovered and pressed state, then draws its text to the right, shortened with
 * "..." when it doesn't fit. The YesBtn set of images is used while Checked and the NoBtn set
 * while unchecked. Each set is filled through four public properties. The mouse overrides only
 * record hover and press flags, which OnPaint reads to pick the image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls
{
    public class NewRadioButton : RadioButton
    {
        #region 动态生成按钮图片属性

        /// <summary>
        /// One image per visual state. A null entry means nothing is drawn for that state, because
        /// every DrawImage call below is guarded by a null check.
        /// </summary>
        public struct BtnBmp
        {
            public Bitmap Normal;
            public Bitmap MouseDown;
            public Bitmap MouseOn;
            public Bitmap Disabled;
        }

        private BtnBmp YesBtn;

        /// <summary>
        /// The setters keep the given reference. Dispose here does not dispose any of these
        /// bitmaps.
        /// </summary>
        public Bitmap YesBtnNormal
        {
            get { return this.YesBtn.Normal; }
            set { YesBtn.Normal = value; }
        }
        public Bitmap YesBtnMouseOn
        {
            get { return this.YesBtn.MouseOn; }
            set { YesBtn.MouseOn = value; }
        }
        public Bitmap YesBtnMouseDown
        {
            get { return this.YesBtn.MouseDown; }
            set { YesBtn.MouseDown = value; }
        }
        public Bitmap YesBtnDisabled
        {
            get { return this.YesBtn.Disabled; }
            set { YesBtn.Disabled = value; }
        }

        private BtnBmp NoBtn;

        public Bitmap NoBtnNormal
        {
            get { return this.NoBtn.Normal; }
            set { NoBtn.Normal = value; }
        }
        public Bitmap NoBtnMouseOn
        {
            get { return this.NoBtn.MouseOn; }
            set { NoBtn.MouseOn = value; }
        }
        public Bitmap NoBtnMouseDown
        {
            get { return this.NoBtn.MouseDown; }
            set { NoBtn.MouseDown = value; }
        }
        public Bitmap NoBtnDisabled
        {
            get { return this.NoBtn.Disabled; }
            set { NoBtn.Disabled = value; }
        }
        #endregion

        /// <summary>
        /// IsDown is true between mouse down and mouse up. IsEnter is true between mouse enter and
        /// mouse leave. A pressed image is drawn only while both are true.
        /// </summary>
        private bool IsDown;
        private bool IsEnter;

        public NewRadioButton()
        {
            InitializeComponent();
            //要在 OnPaint 方法中对整个客户区进行绘制时，就可以 使用 AllPaintingInWmPaint 样式。
            //它使系统不擦除控件的背景来减少闪烁，而不是在控件的OnPaint方法中采用双缓冲的方法。
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {

            base.OnPaint(pevent);
            //获取绘图图面。
            Graphics graphics = pevent.Graphics;
            //画底板
            SolidBrush MyBrush = new SolidBrush(this.BackColor);            
            // Filling the clip rectangle with BackColor covers whatever base.OnPaint drew there,
            // so only the custom image and text remain.
            graphics.FillRectangle(MyBrush, pevent.ClipRectangle);            
            MyBrush.Dispose();

            //图标(更新界面时,鼠标状态保持不变)
            //画一个像素空白
            Point PaintPoint;
            if (this.NoBtn.Normal != null)
            {
                // The image is centered vertically by NoBtn.Normal's height, one pixel lower.
                // Example: Height 24 and an image 14 high give y = (24-14)/2 + 1 = 6. Checked
                // images use the same point, so they line up only if they match that height.
                PaintPoint = new Point(0, (this.Height - this.NoBtn.Normal.Height) / 2 + 1);
            }
            else
            {
                // Without NoBtn.Normal the height can't be measured, so a fixed offset of 5 pixels
                // is used.
                PaintPoint = new Point(0, 5);
            }

            // The unchecked and checked branches mirror each other. The order of tests is disabled
            // first, then not hovered (normal), then hovered and pressed (MouseDown), otherwise
            // hovered (MouseOn).
            if (!this.Checked)
            {
                if (this.Enabled)
                {
                    if (IsEnter)
                    {
                        if (IsDown)
                        {
                            if (this.NoBtn.MouseDown != null) graphics.DrawImage(NoBtn.MouseDown, PaintPoint);
                        }
                        else
                        {
                            if (this.NoBtn.MouseOn != null) graphics.DrawImage(NoBtn.MouseOn, PaintPoint);
                        }
                    }
                    else
                    {
                        if (this.NoBtn.Normal != null) graphics.DrawImage(NoBtn.Normal, PaintPoint);
                    }
                }
                else
                {
                    if (this.NoBtn.Disabled != null) graphics.DrawImage(NoBtn.Disabled, PaintPoint);
                }
            }
            else
            {
                if (this.Enabled)
                {
                    if (IsEnter)
                    {
                        if (IsDown)
                        {
                            if (this.YesBtn.MouseDown != null) graphics.DrawImage(YesBtn.MouseDown, PaintPoint);
                        }
                        else
                        {
                            if (this.YesBtn.MouseOn != null) graphics.DrawImage(YesBtn.MouseOn, PaintPoint);
                        }
                    }
                    else
                    {
                        if (this.YesBtn.Normal != null) graphics.DrawImage(YesBtn.Normal, PaintPoint);
                    }
                }
                else
                {
                    if (this.YesBtn.Disabled != null) graphics.DrawImage(YesBtn.Disabled, PaintPoint);
                }
            }

            //文本
            if (!string.IsNullOrEmpty(this.Text))
            {
                Graphics g = this.CreateGraphics();
                string text = this.Text;
                //文本大小
                SizeF size = graphics.MeasureString(text, this.Font);
                SolidBrush textbrush = new SolidBrush(Color.Black);
                //转换区域
                Rectangle DrawRectangle = new Rectangle(21, (int)((this.Height - size.Height) / 2), (int)(this.Width - 21), (int)size.Height);

                //文字处理
                string _text = text;
                // Characters are removed from the end until the text plus "..." fits or nothing is
                // left, then "..." is appended. With 79 pixels available, a 120-pixel label loses
                // characters one by one until its shortened form with "..." measures 79 or less.
                if (size.Width > DrawRectangle.Width)
                {
                    while (g.MeasureString(_text + "...", this.Font).Width > DrawRectangle.Width && _text != "")
                    {
                        _text = _text.Remove(_text.Length - 1);
                    }
                    _text += "...";
                }
                g.Dispose();

                // Create point for upper-left corner of drawing.
                PointF pointF = DrawRectangle.Location;
                pointF.X = DrawRectangle.X;
                // The text is always drawn in black, not in ForeColor.
                graphics.DrawString(_text, this.Font, textbrush, pointF);
                textbrush.Dispose();
            }
        }
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            this.IsDown = true;
        }
        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);
            this.IsEnter = true;
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            this.IsDown = false;
        }
        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            this.IsEnter = false;
        }

        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
