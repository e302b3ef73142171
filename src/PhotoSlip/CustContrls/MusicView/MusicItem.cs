/*
 * Draws one entry of a music list as a double-buffered panel holding two 16×16 buttons. Clicking
 * one of them raises DelItem with the item itself. Hover, caption, selection and mouse-down
 * changes set their fields and call Invalidate, so the control is redrawn from the current state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Web;
namespace PhotoSlip.CustContrls.MusicView
{
    public class MusicItem:Panel
    {
        public delegate void DelItemDel(object sender);
        public event DelItemDel DelItem;

        /// <summary>
        /// True while the pointer is over the panel or a button. The enter and leave handlers set
        /// the field directly and then repaint.
        /// </summary>
        private bool isSettingButtonMouseOn;
        public bool IsSettingButtonMouseOn
        {
            get { return isSettingButtonMouseOn; }
            set { isSettingButtonMouseOn = value;this.Invalidate(); }
        }
        /// <summary>
        /// Set by the OnMouseEnter and OnMouseLeave overrides. Unlike the other state properties,
        /// its setter does not trigger a repaint.
        /// </summary>
        private bool isControlMouseOn;

        public bool IsControlMouseOn
        {
            get { return isControlMouseOn; }
            set { isControlMouseOn = value; }
        }
	
        public NewButton Setting_IB;
        public NewButton Music_IB;
        private bool isMouseDown;

        public bool IsMouseDown
        {
            get { return isMouseDown; }
            set { isMouseDown = value;this.Invalidate(); }
        }
        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                this.Invalidate();
            }
        }
      
        /// <summary>
        /// Opaque payload attached by the caller; this class only stores and returns it.
        /// </summary>
        private object fileInforObj;

        public object FileInforObj
        {
            get { return fileInforObj; }
            set { fileInforObj = value; }
        }
        private ControlImage delBackImage;

        public ControlImage DelBackImage
        {
            get { return delBackImage; }
            set { delBackImage = value; }
        }
        private ControlImage musicBackImage;

        public ControlImage MusicBackImage
        {
            get { return musicBackImage; }
            set { musicBackImage = value; }
        }
        private string caption;

        public string Caption
        {
            get { return caption; }
            set { caption = value; this.Invalidate(); }
        }
       
        public MusicItem()
            : base()
        {
            // Double buffering, with all painting done in WM_PAINT, keeps the frequent Invalidate
            // calls from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer, true);
            Setting_IB = new NewButton();
            Music_IB = new NewButton();
            // Chained assignments give both buttons the same 16×16 size and the same position at
            // (6, 7), so they overlap in the panel's top-left corner.
            Music_IB.Width=Setting_IB.Width = 16;
            Music_IB.Height=Setting_IB.Height = 16;
            Music_IB.Left = Setting_IB.Left = 6;
            Music_IB.Top=Setting_IB.Top = 7;
            this.Name = "MusicItem";
            // Face loading runs before the checks below, so a background image is applied only if
            // it is non-null at this point. Otherwise the button keeps its default background.
            DRM.FaceManager.FaceOption.LoadFaceForControl(this);
            if (delBackImage != null)
                Setting_IB.ButtonBackground = DelBackImage;
            if (MusicBackImage != null)
                Music_IB.ButtonBackground = MusicBackImage;
            Music_IB.BackColor =Setting_IB.BackColor = Color.Transparent;
            // The panel and both buttons share one enter handler and one leave handler, so the
            // hover flag follows whichever of the three the pointer last entered or left.
            MouseEnter += new EventHandler(Setting_IB_MouseEnter);
            Music_IB.MouseEnter += new EventHandler(Setting_IB_MouseEnter);
            Setting_IB.MouseEnter += new EventHandler(Setting_IB_MouseEnter);
            // Only the Setting button gets a click handler here; Music_IB has none.
            Setting_IB.Click += new EventHandler(Setting_IB_Click);
            MouseLeave += new EventHandler(Setting_IB_MouseLeave);
            Music_IB.MouseLeave += new EventHandler(Setting_IB_MouseLeave);
            Setting_IB.MouseLeave += new EventHandler(Setting_IB_MouseLeave);
            Music_IB.BackgroundImageLayout=Setting_IB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // Adding the buttons to Controls parents them to this panel, so they are shown and
            // receive their own mouse events.
            Controls.Add(Setting_IB);
            Controls.Add(Music_IB);
        }
        void Setting_IB_MouseEnter(object sender, EventArgs e)
        {
            isSettingButtonMouseOn = true;
            Invalidate();
        }
        void Setting_IB_MouseLeave(object sender, EventArgs e)
        {
            isSettingButtonMouseOn = false;
            Invalidate();
        }
        public void SetTitle(string filename)
        {
            Caption = filename;
        }
        public delegate void _ItemDeleteClick(string FilePath);
        public event _ItemDeleteClick ItemDeleteClick;

        /// <summary>
        /// Passes this item rather than a path, so subscribers can act on the item itself. With no
        /// subscribers, the click does nothing.
        /// </summary>
        void Setting_IB_Click(object sender, EventArgs e)
        {
            if (DelItem != null)
                DelItem(this);
        }
        /// <summary>
        /// Runs alongside the MouseLeave subscription, so leaving the panel clears both hover
        /// flags.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isControlMouseOn = false;
            Invalidate();
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isControlMouseOn = true;
            Invalidate();
        }
 
    }
}
