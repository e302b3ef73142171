/*
 * Draws a horizontal progress bar with an optional round or image thumb, and keeps two values:
 * Value, the committed one that raises ValueChanged, and ValueTemp, the one actually drawn.
 * Resizing, loading or a new thumb image runs SetElementOffset, which insets the bar by half the
 * thumb width so the thumb fits at both ends. BtnRectangleChanged then places the thumb over the
 * end of the fill. Mouse state flags choose which ValueBtnImages state is shown, through
 * SetValueBtnImage. While IsMouseDown is true, setting Value leaves the drawn position alone;
 * OnMouseUp raises DragValueChanged and then commits ValueTemp into Value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace PhotoSlip.CustContrls
{
    /// <summary>
    /// 自定义进度条控件
    /// </summary>
    public class ImageProcessBar : UserControl
    {
        #region 私有变量声明
        /// <summary>
        /// Changed through IsMouseDown; while true, Value updates no longer move the drawn position
        /// and the MouseDown thumb image is chosen.
        /// </summary>
        private bool _isMouseDown = false;//鼠标按下状态
        /// <summary>
        /// Changed through IsMouseEnter; OnPaint shows the thumb while this is true, unless
        /// AlwayShowProgressBtn already does.
        /// </summary>
        private bool _isMouseEnter = false;//鼠标进入状态
        /// <summary>
        /// Cleared in OnMouseLeave; selects the MouseEnter thumb image unless the mouse is also
        /// down.
        /// </summary>
        private bool _isMouseEnterForBtn = false;//鼠标进入进度按钮状态

        /// <summary>
        /// 最大值
        /// </summary>
        private int _maxValue = 100;

        /// <summary>
        /// 临时当前进度值
        /// </summary>
        private int _valueTemp = 0;

        /// <summary>
        /// 当前进度值起始点（左起）偏移
        /// </summary>
        private int _elementOffset_h = 0;

        /// <summary>
        /// 进度最小值为字段方便后面设置进度条最小进度为负值
        /// </summary>
        private int _minValue = 0;

        /// <summary>
        /// 当前进度值
        /// </summary>
        private int _value = 0;

        /// <summary>
        /// 进度值按钮各状态图片
        /// </summary>
        private ControlImage _valueBtnImages;

        /// <summary>
        /// 当前进度按钮图片，用户不能随意更改变量，由进度条根据鼠标状态自行控制显示
        /// </summary>
        private Image _valueBtnImage;

        /// <summary>
        /// 进度值按钮颜色
        /// </summary>
        private Color _valueBtnColor = Color.Red;

        /// <summary>
        /// 是否显示进度进度按钮
        /// </summary>
        private bool _showProgressBtn = true;

        /// <summary>
        /// 是否总显示进度按钮
        /// </summary>
        private bool _alwayShowProgressBtn = false;

        /// <summary>
        /// 是否可以通过鼠标改变进度值
        /// </summary>
        private bool _canChangeProgressByMouse = true;

        /// <summary>
        /// 是否总是可以改变进度值
        /// </summary>
        private bool _alwayChangeValue = false;

        /// <summary>
        /// 当前进度条高度像素值
        /// </summary>
        private int _progressHeight = 0;

        /// <summary>
        /// 当前进度条宽度像素值
        /// </summary>
        private int _progressWidth = 0;

        /// <summary>
        /// 垂直偏移进度条值
        /// </summary>
        private int _elementOffset_v = 0;

        /// <summary>
        /// 进度值按钮矩形
        /// </summary>
        private Rectangle _valueBtnRectangle;

        /// <summary>
        /// 鼠标点击拖动按钮时当前进度值
        /// </summary>
        private int _mouseDownValue;

        /// <summary>
        /// 鼠标点击是拖动按钮时按钮在控件上的位置
        /// </summary>
        private int _mouseDownLocationX;

        /// <summary>
        /// 垂直偏移量，不让显示控件显示时，图片顶部超出控件区域
        /// </summary>
        private int offset_top = 0;

        #region 图片变量
        /// <summary>
        /// 未完成的进度条的图片
        /// </summary>
        private Bitmap _progressBackImage;

        /// <summary>
        /// 已完成的进度条的图片
        /// </summary>
        private Bitmap _foreImage;

        #endregion

        #endregion

        #region 自定义事件变量声明

        /// <summary>
        /// 定义进度拖动时值变化事件句柄
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DragValueChangedHandler(object sender, ProgressDragValueChangedEventArgs e);

        /// <summary>
        /// 值改变事件
        /// </summary>
        private EventHandler _valueChanged;

        /// <summary>
        /// 进度拖动时进度值改变事件
        /// </summary>
        private DragValueChangedHandler _dragValueChanged;

        #endregion

        /// <summary>
        /// 构造函数，设置默认大小与颜色
        /// </summary>
        public ImageProcessBar()
        {
            // The bar is filled and the thumb drawn over it in one OnPaint, so painting to a
            // buffer first keeps the two steps from showing separately.
            DoubleBuffered = true;
            // Any resize recomputes the offsets and the bar size, then the thumb rectangle, since
            // its X position depends on ProgressWidth and Height.
            SizeChanged += delegate { SetElementOffset(); };
            SizeChanged += new EventHandler(BtnRectangleChanged);
            // Each of these two assignments raises SizeChanged, so the insets and thumb position
            // are already computed before the control is shown; with no thumb image and Width 100,
            // _elementOffset_h becomes 14 / 2 = 7 and ProgressWidth 100 - 14 = 86.
            Height = 14;
            Width = 100;
            // Without bar images, OnPaint fills the unfinished part with BackColor and the
            // finished part with ForeColor.
            BackColor = Color.Blue;
            ForeColor = Color.Yellow;
        }

        #region 自定义事件
        /// <summary>
        /// 鼠标按下拖动属性为真
        /// </summary>
        public bool IsMouseDown
        {
            get { return _isMouseDown; }
            set
            {
                // Only a real change picks a new thumb image, so repeated assignments of the same
                // state do no work.
                if (value != _isMouseDown)
                {
                    _isMouseDown = value;
                    SetValueBtnImage();//鼠标按下状态改变时改变开关按钮状态
                }
            }
        }

        /// <summary>
        /// 鼠标进入进度按钮属性为真
        /// </summary>
        public bool IsMouseEnterForBtn
        {
            get { return _isMouseEnterForBtn; }
            set
            {
                if (value != _isMouseEnterForBtn)
                {
                    _isMouseEnterForBtn = value;
                    SetValueBtnImage();//鼠标进入状态改变时改变开关按钮状态
                }
            }
        }

        /// <summary>
        /// 鼠标进入进度条属性为真
        /// </summary>
        public bool IsMouseEnter
        {
            get { return _isMouseEnter; }
            set
            {
                if (value != _isMouseEnter)
                {
                    _isMouseEnter = value;
                    // The thumb is drawn only while the mouse is inside (unless
                    // AlwayShowProgressBtn), so entering or leaving must repaint.
                    Invalidate();//鼠标进入状态改变时刷新进度条
                }
            }
        }

        /// <summary>
        /// 拖动时临时值
        /// </summary>
        private Int32 ValueTemp
        {
            get { return _valueTemp; }
            set
            {
                // Clamped to the range MinValue to MaxValue so the thumb and fill never pass the
                // bar ends; with MaxValue 100, 120 is stored as 100 and -5 as 0.
                if (value > MaxValue)
                {
                    value = MaxValue;
                }
                if (value < MinValue)
                {
                    value = MinValue;
                }

                _valueTemp = value;

                // The thumb rectangle must be updated before Invalidate, because OnPaint draws the
                // thumb from _valueBtnRectangle.
                BtnRectangleChanged(this, new EventArgs());//计算按钮位置
                Invalidate();//刷新进度条
            }
        }

        /// <summary>
        /// 进度值按钮图片属性
        /// </summary>
        private Image ValueBtnImage
        {
            get { return _valueBtnImage; }
            set
            {
                //为避免大幅度改变起始坐标点产生闪烁只有当进度按钮图片改变时才设置起始坐标
                if (value != null && value != _valueBtnImage)
                {
                    // A null image is ignored, so a null state image in ValueBtnImages leaves the
                    // previous thumb image on screen.
                    _valueBtnImage = value;
                    // The horizontal inset depends on the thumb width, so the insets and bar size
                    // are recomputed before the thumb is placed.
                    SetElementOffset();
                    BtnRectangleChanged(this, new EventArgs());

                    // The whole bar is repainted, so the bar under the new thumb is drawn again.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 当前控件的背景图片
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            // Hidden from the property grid and the editor and not serialized by the designer; the
            // property only passes through to the base class.
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }
        /// <summary>
        /// 水平偏移量，当显示进度按钮时偏移半个进度按钮图片宽度或半个控件高度，以避免进度按钮超出区域
        /// </summary>
        public int ElementOffset_h
        {
            // The setter discards its value, so only SetElementOffset changes the inset.
            get { return _elementOffset_h; }
            set { }
        }

        /// <summary>
        /// 进度条最大值属性
        /// </summary>
        [Description("进度最大值")]
        [Category("进度")]
        [DefaultValue(100)]
        [Browsable(true)]
        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                // Values of 0 or below become 1, which keeps the divisions by MaxValue in
                // BtnRectangleChanged and OnPaint from dividing by zero; for example, MaxValue =
                // -10 stores 1.
                value = value <= 0 ? 1 : value;
                _maxValue = value;
                // A lower maximum also brings the value and the drawn position down to it.
                if (_value > _maxValue)
                {
                    // Going through Value clamps again and raises ValueChanged.
                    Value = _maxValue;
                }
                if (_valueTemp > _maxValue)
                {
                    ValueTemp = _maxValue;
                }
            }
        }

        /// <summary>
        /// 进度条最小值属性
        /// </summary>
        [Category("进度")]
        [DefaultValue(0)]
        [Browsable(true)]
        [Description("进度最小值")]
        public int MinValue
        {
            // There is no setter, and _minValue is only given its initial 0, so the range always
            // starts at 0.
            get { return _minValue; }
        }

        /// <summary>
        /// 进度条当前值
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        [Description("当前进度值")]
        [Category("进度")]
        public int Value
        {
            get { return _value; }
            set
            {
                // Out-of-range input is clamped rather than rejected: with MaxValue 100, 150
                // becomes 100.
                if (value > MaxValue)
                {
                    value = MaxValue;
                }
                if (value < MinValue)
                {
                    value = MinValue;
                }
                _value = value;
                // During a drag the thumb follows ValueTemp, so a Value update from code does not
                // pull it back; OnMouseUp later overwrites Value with ValueTemp.
                if (!IsMouseDown)
                {
                    ValueTemp = _value;
                }

                //激发值改变事件
                if (_valueChanged != null)
                {
                    // Raised on every set, including when the clamped value equals the old one.
                    _valueChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 当前进度按钮不同状态图片
        /// </summary>
        public ControlImage ValueBtnImages
        {
            get { return _valueBtnImages; }
            set
            {
                // Only a different object is taken, so re-assigning the same set adds no second
                // ImageChanged handler.
                if (value != _valueBtnImages)
                {
                    _valueBtnImages = value;
                    // When null is assigned nothing is recomputed, and the last thumb image stays
                    // in use because ValueBtnImage ignores null.
                    if (value != null)
                    {
                        SetValueBtnImage();

                        //为进度按钮图片对象添加发生改变时事件方法
                        _valueBtnImages.ImageChanged += (sender, e) =>
                        {
                            //设置进度按钮图片
                            SetValueBtnImage();
                        };
                    }
                }
            }
        }

        /// <summary>
        /// 进度按钮颜色属性，当进度按钮图片为空时显示颜色
        /// </summary>
        [Description("进度按钮颜色")]
        [Category("外形")]
        [Browsable(true)]
        [DefaultValue(true)]
        public Color ValueBtnColor
        {
            // Used by OnPaint to fill an ellipse in _valueBtnRectangle when no thumb image is set.
            get { return _valueBtnColor; }
            set { _valueBtnColor = value; }
        }
        /// <summary>
        /// 未完成的进度条的图片
        /// </summary>
        [Category("外形")]
        [Description("未完成的进度需要的图片")]
        [Browsable(true)]
        [DefaultValue(true)]
        public Bitmap ProgressBackImage
        {
            get { return _progressBackImage; }
            set
            {
                _progressBackImage = value;
                // When the back image is taller than the fore image, offset_top becomes half the
                // difference: 20 and 12 pixels give (20 - 12) >> 1 = 4; otherwise it keeps its
                // earlier value.
                if ((ProgressBackImage != null) && (ForeImage != null))
                {
                    if (ProgressBackImage.Height > ForeImage.Height)
                    {
                        offset_top = (ProgressBackImage.Height - ForeImage.Height) >> 1;
                    }
                }
            }
        }

        /// <summary>
        ///已完成的进度条的图片
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("外形")]
        [Description("已完成的进度需要的图片")]
        public Bitmap ForeImage
        {
            get { return _foreImage; }
            set
            {
                _foreImage = value;
                // Same rule as in ProgressBackImage, so the offset is computed whichever image is
                // set last.
                if (ProgressBackImage != null && ForeImage != null)
                {
                    if (ProgressBackImage.Height > ForeImage.Height)
                    {
                        offset_top = (ProgressBackImage.Height - ForeImage.Height) >> 1;
                    }
                }
            }
        }

        /// <summary>
        /// 进度条水平宽度
        /// </summary>
        public int ProgressWidth
        {
            get { return _progressWidth; }
            set 
            { 
                _progressWidth = value;
                // A fore image wider than the bar is replaced by a copy scaled to the bar size, so
                // a 300-pixel-wide image on an 86 by 6 bar becomes 86 by 6; the original is not
                // kept, so a later, wider bar still draws the smaller copy.
                if (ForeImage != null && (ForeImage.Width > _progressWidth && _progressWidth > 0 && _progressHeight > 0))
                {
                    ForeImage = (Bitmap)ForeImage.GetThumbnailImage(_progressWidth, _progressHeight, null, IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// 进度条垂直 高度
        /// </summary>
        public int ProgressHeight
        {
            get { return _progressHeight; }
            set 
            { 
                _progressHeight = value;
                // Same rescale as ProgressWidth, tested against the width only, so a height change
                // alone does not rescale a fore image that already fits the width.
                if (ForeImage != null && (ForeImage.Width > _progressWidth && _progressWidth > 0 && _progressHeight > 0))
                {
                    ForeImage = (Bitmap)ForeImage.GetThumbnailImage(_progressWidth, _progressHeight, null, IntPtr.Zero);
                }
            }
        }
        /// <summary>
        /// 是否显示进度按钮
        /// </summary>
        public bool ShowProgressBtn
        {
            // Read by SetElementOffset and OnPaint; a change affects the insets only after the
            // next resize, load or thumb image change.
            get { return _showProgressBtn; }
            set { _showProgressBtn = value; }
        }

        /// <summary>
        /// 是否总显示进度按钮
        /// </summary>
        public bool AlwayShowProgressBtn
        {
            // When true, the thumb is drawn even while the mouse is outside the control.
            get { return _alwayShowProgressBtn; }
            set { _alwayShowProgressBtn = value; }
        }

        /// <summary>
        /// 允许用户通过鼠标改变进度值
        /// </summary>
        public bool CanChangeProgressByMouse
        {
            get { return _canChangeProgressByMouse; }
            set { _canChangeProgressByMouse = value; }
        }

        /// <summary>
        /// 允许随时改变值
        /// </summary>
        public bool AlwayChangeValue
        {
            get { return _alwayChangeValue; }
            set { _alwayChangeValue = value; }
        }

        /// <summary>
        /// 值改变事件
        /// </summary>
        [Browsable(true)]
        [Description("属性值改变事件")]
        public event EventHandler ValueChanged
        {
            // Handlers are kept in private delegate fields, so the class raises them by invoking
            // the field after a null check.
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        /// <summary>
        /// 定义进度拖动时当前进度值改变事件
        /// </summary>
        [Browsable(true)]
        [Description("进度拖动当前进度值改变事件")]
        public event DragValueChangedHandler DragValueChanged
        {
            add { _dragValueChanged += value; }
            remove { _dragValueChanged -= value; }
        }
        #endregion

        /// <summary>
        /// 函数计算进度按钮位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnRectangleChanged(Object sender, EventArgs e)
        {
            // The thumb is centered on the end of the fill: x = ProgressWidth * ValueTemp /
            // MaxValue + inset - half the thumb width, with y fixed at 0. With ProgressWidth 86,
            // ValueTemp 50, MaxValue 100, inset 7 and no image at Height 14, this gives 43 + 7 - 7
            // = 43, so the rectangle is (43, 0, 14, 14).
            if (ValueBtnImage != null)
            {
                _valueBtnRectangle = new Rectangle(
                    ProgressWidth * ValueTemp / MaxValue + _elementOffset_h - ValueBtnImage.Width / 2,
                    0,
                    ValueBtnImage.Width,
                    ValueBtnImage.Height);
            }
            else
            {
                // Without an image the thumb is a Height by Height square, which OnPaint fills as
                // a circle.
                int tempLocationX = ProgressWidth * ValueTemp / MaxValue + _elementOffset_h - Height / 2;
                _valueBtnRectangle = new Rectangle(tempLocationX, 0, Height, Height);
            }
        }

        /// <summary>
        /// 控件可用属性改变时事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Setting Enabled to false switches the thumb to the Disabled image, and re-enabling
            // picks a state image again.
            SetValueBtnImage();//控件可用属性改变时使用相应状态当前进度按钮图片
        }

        /// <summary>
        /// 覆盖UserControl类的OnMouseEnter方法当鼠标进入时重绘自定义控件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            IsMouseEnter = true;//鼠标进入
        }

        /// <summary>
        /// 覆盖UserControl类的OnMouseLeave方法当鼠标离开时重绘自定义控件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsMouseEnter = false;//鼠标离开
            // Leaving the control also clears the on-thumb flag, so the thumb goes back to the
            // Default image and is hidden unless AlwayShowProgressBtn.
            IsMouseEnterForBtn = false;
        }

        /// <summary>
        /// 在鼠标放开时处理拖动事情
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only an active drag commits a value; any other release changes nothing here.
            if (IsMouseDown)
            {
                //设置鼠标不按下
                IsMouseDown = false;
                //激发当拖动进度按钮改变进度值时事件
                if (_dragValueChanged != null)
                {
                    // Handlers of DragValueChanged receive the new value while Value still holds
                    // the old one.
                    var args = new ProgressDragValueChangedEventArgs(ValueTemp);
                    _dragValueChanged(this, args);
                }

                // IsMouseDown is already false, so the Value setter also syncs ValueTemp and
                // raises ValueChanged.
                Value = ValueTemp;//把临时值赋给当前进度值
                
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 当进度条刷新时会调用此方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //调用基类方法
            base.OnPaint(e);

            // When the repaint covers only the thumb rectangle the bar is not redrawn; only the
            // thumb is. ValueBtnImage repaints the whole control.
            if (!_valueBtnRectangle.Equals(e.ClipRectangle))
            {
                //优先画背景图片
                if (ProgressBackImage != null)
                {
                    // The unfinished look is drawn across the whole bar first, and the finished
                    // part is then painted over it from the left.
                    e.Graphics.DrawImage(ProgressBackImage, _elementOffset_h, _elementOffset_v, ProgressWidth, ProgressHeight);
                }
                else//显示背景图片为空时填充背景图片
                {
                    using (SolidBrush brush = new SolidBrush(BackColor))
                    {
                        e.Graphics.FillRectangle(brush, _elementOffset_h, _elementOffset_v, ProgressWidth, ProgressHeight);
                    }
                }
                //如果有前景图片优先显示前景图片
                if (ForeImage != null && ValueTemp != 0 && MaxValue != 0)
                {
                    // A fore image narrower than the bar is stretched over the filled width. A
                    // wider or equal one is cropped to its leftmost filled-width pixel columns at
                    // full height, so it is revealed rather than squeezed. At 50% of an 86-pixel
                    // bar, both cases draw into a 43-pixel-wide rectangle.
                    if (ForeImage.Width < ProgressWidth)
                    {
                        e.Graphics.DrawImage(ForeImage,
                                             new Rectangle(_elementOffset_h, _elementOffset_v, ProgressWidth * ValueTemp / MaxValue, ProgressHeight));
                    }
                    else
                    {
                        e.Graphics.DrawImage(ForeImage,
                                             new Rectangle(_elementOffset_h, _elementOffset_v, ProgressWidth * ValueTemp / MaxValue, ProgressHeight),//显示位置
                                             0,
                                             0,
                                             ProgressWidth * ValueTemp / MaxValue,
                                             ForeImage.Height,
                                             GraphicsUnit.Pixel);
                    }
                }
                else//无前景图片时则采用填充方法设置前景色显示当前前景进度值
                {
                    // Also reached when ValueTemp is 0 with a fore image set; the fill width is
                    // then 0 and nothing shows.
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                    {
                        e.Graphics.FillRectangle(brush, _elementOffset_h, _elementOffset_v, ProgressWidth * ValueTemp / MaxValue, ProgressHeight);
                    }
                }
            }

            if (ShowProgressBtn)
            {
                // The thumb is painted last so it lies over the bar.
                if (AlwayShowProgressBtn || IsMouseEnter)
                {
                    if (ValueBtnImage != null)
                    {
                        e.Graphics.DrawImage(ValueBtnImage, _valueBtnRectangle);
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(ValueBtnColor))
                        {
                            e.Graphics.FillEllipse(brush, _valueBtnRectangle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 覆盖基类中UserControl方法当控件装载时调用，在此设置一些初始变量开始控制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            //优先设置控件位置偏移量
            SetElementOffset();
            // SetElementOffset runs before base.OnLoad, so Load event handlers already see the
            // computed bar size.
            base.OnLoad(e);
        }

        /// <summary>
        /// 函数设置控件偏移量
        /// </summary>
        private void SetElementOffset()
        {
            // The vertical inset centers either the back image height or the current
            // ProgressHeight within the control height.
            if (ShowProgressBtn)
            {
                //当显示进度按钮时初始化水平方向偏移量为按钮水平偏移量/2,以避免按钮超出
                _elementOffset_v = (ProgressBackImage == null) ? (Height - ProgressHeight) / 2 : (Height - ProgressBackImage.Height) / 2;
                // The horizontal inset is half the thumb width, or half the control height without
                // a thumb image, so a thumb centered on 0 or MaxValue stays inside. A 20-pixel
                // thumb on a control 200 wide gives an inset of 10 and a ProgressWidth of 180.
                _elementOffset_h = (ValueBtnImage == null) ? Height / 2 : ValueBtnImage.Width / 2;
            }
            else
            {
                // Without a thumb, the bar fills the whole control.
                _elementOffset_h = 0;
                _elementOffset_v = 0;
            }
            // Setting ProgressWidth and ProgressHeight may rescale ForeImage to the new bar size.
            ProgressWidth = this.Width - _elementOffset_h * 2;

            ProgressHeight = this.Height - _elementOffset_v * 2;
        }

        /// <summary>
        /// 设置进度按钮为当前状态下的图片
        /// </summary>
        private void SetValueBtnImage()
        {
            // With no image set assigned, the current thumb image is left as it is.
            if (ValueBtnImages == null)
            {
                return;
            }
            // The priority is Disabled, then MouseDown, then MouseEnter, then Default, so a
            // disabled control ignores the mouse flags.
            if (!Enabled)//当控件无效性时返回相应后景
            {
                ValueBtnImage = ValueBtnImages.Disabled;
            }
            else
            {
                if (IsMouseDown)//鼠标按下状态
                {
                    ValueBtnImage = ValueBtnImages.MouseDown;
                }
                else if (IsMouseEnterForBtn)
                {
                    ValueBtnImage = ValueBtnImages.MouseEnter;
                }
                else //鼠标未按下
                {
                    ValueBtnImage = ValueBtnImages.Default;
                }
            }
        }

        /// <summary>
        /// 自定义事件类类，用来处理当拖动进度按钮改变进度值时得到当前进度最新值的事件
        /// </summary>
        public class ProgressDragValueChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Holds ValueTemp at mouse release; it cannot change after construction.
            /// </summary>
            private int _newValue;

            /// <summary>
            /// 自定义类的构造函数
            /// </summary>
            /// <param name="value"></param>
            public ProgressDragValueChangedEventArgs(int value)
            {
                _newValue = value;
            }

            /// <summary>
            /// 定义当前进度最新值
            /// </summary>
            public int NewValue
            {
                get { return _newValue; }
                
            }
        }
    }
}
