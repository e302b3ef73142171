/*
 * Provides a clickable control that swaps its background among the images of a ControlImage and
 * draws its own centred text. The mouse overrides set two private flags, and these, the Selected,
 * Enabled and image-change paths all lead into SetBackgroudImage, which picks one image by a fixed
 * priority. Selected also switches the text colour between white and grey, while hovering whitens
 * non-empty text only for the time the pointer stays over the control. When UseSelected is on, a
 * click latches the control into the selected state and raises SelectedChanged.
 */
#region

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

#endregion

namespace PhotoSlip.CustContrls
{
    public class NewButton : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.DoubleBuffered = true;
            this.Name = "NewButton";
            this.ResumeLayout(false);

        }   
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlImage ButtonBackground
        {
            set
            {
                // The image is applied right away, and the ImageChanged handler reapplies it
                // whenever the ControlImage reports a change.
                this._buttonBackground = value;
                this.SetBackgroudImage();
                this._buttonBackground.ImageChanged += (sender, e) => {
                    this.SetBackgroudImage();
                };
            }
            get
            {
                return this._buttonBackground;
            }
        }

        [DefaultValue(false)]
        [Category("状态")]
        [Browsable(true)]
        [Description("控件是否处于选中状态")]
        public bool Selected
        {
            set
            {
                // Repeated assignments of the same value are ignored, so the colour change and the
                // event fire only on a real transition.
                if (this._selected != value)
                {
                    this._selected = value;
                    if (this._selected)
                    {
                        this.ForeColor = ColorTranslator.FromHtml("#ffffff");
                    }
                    else
                    {
                        this.ForeColor = ColorTranslator.FromHtml("#727a86");
                    }

                    this.OnSelectedChanged(new EventArgs());
                }
            }
            get
            {
                return this._selected;
            }
        }

        

        [DefaultValue(false)]
        [Category("状态")]
        [Browsable(true)]
        [Description("是否启用Selected状态")]
        public bool UseSelected { set; get; }

        [DefaultValue("")]
        [Category("外观")]
        [Browsable(true)]
        [Description("将要在控件上显示的文本")]
        public override string Text
        {
            set
            {
                base.Text = value;
            }
            get
            {
                return base.Text;
            }
        }

        /// <summary>
        /// Both flag setters refresh the background at once, so the image follows the mouse without
        /// waiting for any other event.
        /// </summary>
        bool IsMouseEnter
        {
            get
            {
                return this._isMouseEnter;
            }
            set
            {
                this._isMouseEnter = value;
                this.SetBackgroudImage();
            }
        }

        bool IsMouseDown
        {
            get
            {
                return this._isMouseDown;
            }
            set
            {
                this._isMouseDown = value;
                this.SetBackgroudImage();
            }
        }

        public event EventHandler SelectedChanged;
        protected void OnSelectedChanged(EventArgs e)
        {
            // The background is refreshed before subscribers run, so they see the control already
            // drawn in its new state.
            this.SetBackgroudImage();
            if( SelectedChanged != null )
            {
                SelectedChanged( this, e ) ;
            }
        }

        public NewButton()
        {
            InitializeComponent();
            // Runs after InitializeComponent; the control starts enabled and unselected, so the
            // Default image is applied here.
            this.ButtonBackground = new ControlImage();
            this.DoubleBuffered = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.IsMouseDown = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.IsMouseDown = false;
            base.OnMouseUp(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            this.IsMouseEnter = true;
            // Empty text has nothing to recolour, so hover whitening is applied only when there is
            // text.
            if(Text!="")
            {
                this.ForeColor = ColorTranslator.FromHtml("#ffffff");
            }
           
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.IsMouseEnter = false;
            // A selected control keeps its white text after the pointer leaves; only unselected
            // text goes back to grey.
            if (this.Selected == false && this.Text != "")
            {
                this.ForeColor = ColorTranslator.FromHtml("#727a86");
            }
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            this.SetBackgroudImage();
            base.OnEnabledChanged (e);
        }
            

        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (this.UseSelected)
            {
                this.Selected = true;
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Priority is disabled, then selected, then pressed, then hovered, then default. For
        /// example, a selected button under a pressed mouse still shows the Selected image.
        /// </summary>
        void SetBackgroudImage()
        {
            if (this.ButtonBackground == null)
                return;
            if (!this.Enabled)
            {
                this.SetBackgroudImage(this.ButtonBackground.Disabled);
            }
            else
            {
                if (this.Selected)
                {
                    this.SetBackgroudImage(this.ButtonBackground.Selected);
                }
                else if (this.IsMouseDown)
                {
                    this.SetBackgroudImage(this.ButtonBackground.MouseDown);
                }
                else if (this.IsMouseEnter)
                {
                    this.SetBackgroudImage(this.ButtonBackground.MouseEnter);
                }
                else
                {
                    this.SetBackgroudImage(this.ButtonBackground.Default);
                }
            }
        }

        void SetBackgroudImage(Image image)
        {
            // The assignment is skipped when the same image is already set, so repeated state
            // updates do not set the background again.
            if (image != this.BackgroundImage)
            {
                this.BackgroundImage = image;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The text is drawn after base painting so that it appears on top of the background
            // image.
            PaintText(e);
        }
        protected override void OnTextChanged(EventArgs e)
        {
            // 强制该控件使其工作区无效并立即重绘自己和任何子控件
            this.Refresh();
            base.OnTextChanged(e);
        }
        /// <summary>
        /// 绘制控件上的文本
        /// </summary>
        /// <param name="e"></param>
        void PaintText(PaintEventArgs e)
        {
            SizeF size = e.Graphics.MeasureString(this.Text, this.Font);
           
            // The text is centred, but neither coordinate may fall below the padding plus 3. For
            // example, with width 100, text width 120 and Padding.Left 0, x becomes -10 and is
            // raised to 3; with height 30 and text height 14, y is 8 and stays.
            float x = (this.Width - size.Width) / 2f;
            float y = (this.Height - size.Height) / 2f; 

            if(x < (this.Padding.Left+3))
            {
                x = this.Padding.Left + 3;
            }
            if (y < (this.Padding.Top + 3))
            {
                y = this.Padding.Top + 3;
            }

            // The brush reads ForeColor at paint time, so the selection and hover colours set
            // earlier take effect here.
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.DrawString(this.Text, this.Font, brush, new System.Drawing.PointF(x, y));
            }
        }

        private bool _isMouseDown;
        private bool _isMouseEnter;

        private bool _selected;

        private ControlImage _buttonBackground;
    }
}
