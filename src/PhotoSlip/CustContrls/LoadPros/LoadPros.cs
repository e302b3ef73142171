/*
 * Draws a horizontal progress bar from a left cap, a tiled middle and a right cap, with an
 * optional overlay image scrolled vertically over the filled part. Setting ConvId works out the
 * middle's rectangle as a share of ConvSum and repaints, but only once all three bitmaps are set.
 * A timer started in the constructor rebuilds the scrolled overlay on each tick and repaints.
 * OnPaint composes every layer off-screen before copying the result to the control, and EndTime
 * stops the scrolling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace PhotoSlip.CustContrls.LoadPros
{
    public class LoadPros : UserControl
    {
        private IContainer components;

        private Bitmap leftBmp;

        private Bitmap rightBmp;

        private Bitmap midBmp;

        private Bitmap tranMidBmp;

        /// <summary>
        /// Full-scale value of ConvId; the middle fills ConvId/ConvSum of the space between the
        /// caps.
        /// </summary>
        private int convSum = 100;

        /// <summary>
        /// Area the tiled middle covers; its width is the progress and its Right edge is where the
        /// right cap is drawn.
        /// </summary>
        private Rectangle MidRect;

        private int MidLone;

        private int convId = 0;

        public Timer timer = new Timer();

        /// <summary>
        /// Control-wide copy of TranMidBmp shifted up by i rows, rebuilt on each tick and drawn
        /// over the bar by OnPaint.
        /// </summary>
        private Bitmap TempTranMidBmp;

        /// <summary>
        /// Scroll offset in rows, running from 0 up to TranMidBmp.Height and then back to 0.
        /// </summary>
        private int i;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The timer started in the constructor stops with the control.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LoadPros";
            this.Size = new System.Drawing.Size(341, 38);
            this.ResumeLayout(false);

        }

        public Bitmap LeftBmp
        {
            get { return leftBmp; }
            set { leftBmp = value; }
        }

        public Bitmap RightBmp
        {
            get { return rightBmp; }
            set { rightBmp = value; }
        }

        public Bitmap MidBmp
        {
            get { return midBmp; }
            set { midBmp = value; }
        }

        public Bitmap TranMidBmp
        {
            get { return tranMidBmp; }
            set { tranMidBmp = value; }
        }

        public int ConvSum
        {
            get { return convSum; }
            set { convSum = value; }
        }

        public int ConvId
        {
            get { return convId; }
            set
            {
                convId = value;
                // Zero leaves MidRect as it was, and without all three bitmaps the value is stored
                // but not laid out.
                if (convId == 0)
                {
                }
                else
                {
                    if (this.LeftBmp != null && this.RightBmp != null && this.MidBmp != null)
                    {
                        this.MidLone = this.Width - this.LeftBmp.Width - this.RightBmp.Width;
                        // Integer division truncates: with Width 341, 10-pixel caps and ConvSum
                        // 100, MidLone is 321 and ConvId 50 gives 16050/100 = 160. ConvSum must
                        // not be zero here.
                        this.MidRect = new Rectangle(this.LeftBmp.Width, 0, convId * MidLone / this.ConvSum, this.MidBmp.Height);
                        this.Refresh();
                    }
                }
            }
        }

        public LoadPros()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffered = true;
            this.BackColor = System.Drawing.Color.Transparent;

            // 40 ms gives about 25 scroll steps per second.
            timer.Interval = 40;
            timer.Enabled = true;
            timer.Tick += new EventHandler(timer_Tick);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gh = e.Graphics;
            // Composing into a temporary bitmap and copying it once keeps partial frames off
            // screen.
            Bitmap tempbmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(tempbmp);

            // Until a nonzero ConvId has laid out the middle, only the blank temporary bitmap is
            // copied.
            if (this.MidRect.Width > 0)
            {
                if (this.LeftBmp != null)
                {
                    g.DrawImage(this.LeftBmp, new Rectangle(0, 0, this.LeftBmp.Width, this.LeftBmp.Height));
                }
                if (this.MidBmp != null)
                {
                    // The brush tiles MidBmp from the temporary bitmap's origin, so the pattern
                    // starts at the left end of the middle.
                    TextureBrush textbrush = new TextureBrush(this.MidBmp);
                    Bitmap midbmp = new Bitmap(this.MidRect.Width, this.MidRect.Height);
                    Graphics g1 = Graphics.FromImage(midbmp);
                    g1.FillRectangle(textbrush, new Rectangle(0, 0, this.MidRect.Width, this.MidRect.Height));
                    g1.Dispose();
                    g.DrawImage(midbmp, this.MidRect);
                    midbmp.Dispose();
                    textbrush.Dispose();
                }
                if (this.RightBmp != null)
                {
                    // The right cap follows the fill edge, not the control's right edge.
                    g.DrawImage(this.RightBmp, new Rectangle(this.MidRect.Right, 0, this.RightBmp.Width, this.RightBmp.Height));
                }

                if (this.TranMidBmp != null && this.TempTranMidBmp != null)
                {
                    // Only the overlay up to the end of the right cap is copied, so the animation
                    // covers just the filled part; source and destination sizes match, so nothing
                    // is scaled.
                    g.DrawImage(this.TempTranMidBmp, new Rectangle(0, 0, this.MidRect.Right + this.RightBmp.Width, TempTranMidBmp.Height),
                            0, 0, this.MidRect.Right + this.RightBmp.Width, TempTranMidBmp.Height, GraphicsUnit.Pixel);
                }
            }
            g.Dispose();
            gh.DrawImage(tempbmp, new Rectangle(0, 0, this.Width, this.Height));
            tempbmp.Dispose();
        }

        /// <summary>
        /// Freezes the overlay at its current frame; the bar still repaints when ConvId changes.
        /// </summary>
        public void EndTime()
        {
            this.timer.Enabled = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (this.TranMidBmp != null)
            {
                // Disposing the previous frame first keeps a single overlay bitmap alive across
                // ticks.
                if (this.TempTranMidBmp != null)
                {
                    this.TempTranMidBmp.Dispose();
                }
                this.TempTranMidBmp = new Bitmap(this.Width, this.TranMidBmp.Height);
                Graphics g1 = Graphics.FromImage(this.TempTranMidBmp);
                // Rows from i down go to the top and rows above i wrap to the bottom: with Height
                // 20 and i 5, source rows 5-19 fill rows 0-14 and rows 0-4 fill rows 15-19.
                if (i < this.TranMidBmp.Height)
                {
                    g1.DrawImage(this.TranMidBmp, new Rectangle(0, 0, this.TempTranMidBmp.Width, this.TempTranMidBmp.Height - i),
                        0, i, this.TempTranMidBmp.Width, this.TempTranMidBmp.Height - i, GraphicsUnit.Pixel);
                }
                if (i > 0)
                {
                    g1.DrawImage(this.TranMidBmp, new Rectangle(0, this.TempTranMidBmp.Height - i, this.TempTranMidBmp.Width, i),
                        0, 0, this.TempTranMidBmp.Width, i, GraphicsUnit.Pixel);
                }
                g1.Dispose();
                // At i equal to Height only the wrap branch ran and drew the whole image, the same
                // frame as i 0, before the offset resets.
                if (i >= this.TranMidBmp.Height)
                {
                    i = 0;
                }
                else
                {
                    i++;
                }
                this.Refresh();
            }
        }
    }
}
