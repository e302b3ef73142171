/*
 * Lays out thumbnail items in a scrolling grid of HNum columns, keeps at most one of them
 * selected, and reports the chosen item's name through the ChooseItem event. AddItem places each
 * new item from its index and the ItemSize, PaddingAll and HNum settings, so those must be set
 * before items are added. Painting for every item is routed to this control, which draws the
 * selected or default background from SeleBackImage and then the item's thumbnail into ImageRect.
 * Selection changes through AddItem, a mouse press on an item, or SelectItem by name, and only the
 * last two raise ChooseItem.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.TranView
{
    public class Tranview : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Receives the name of the item the user pressed or the item that SelectItem matched.
        /// </summary>
        public delegate void ChooseItemDel(string tranName);
        /// <summary>
        /// Number of columns per row; AddItem divides by it, so it must be nonzero before any item
        /// is added.
        /// </summary>
        private int hNum;
        private Size itemSize;
        private int paddingAll;
        private ControlImage seleBackImage;
        public event ChooseItemDel ChooseItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.AutoScroll = true;
            base.DoubleBuffered = true;
            base.Name = "Tranview";
            base.Size = new Size(150, 0xec);
            this.Scroll += new ScrollEventHandler(this.Tranview_Scroll);
            base.ResumeLayout(false);
        }
        #region 属性
        public int HNum
        {
            get
            {
                return this.hNum;
            }
            set
            {
                this.hNum = value;
            }
        }

        public Size ItemSize
        {
            get
            {
                return this.itemSize;
            }
            set
            {
                this.itemSize = value;
            }
        }

        public int PaddingAll
        {
            get
            {
                return this.paddingAll;
            }
            set
            {
                this.paddingAll = value;
            }
        }

        public ControlImage SeleBackImage
        {
            get
            {
                return this.seleBackImage;
            }
            set
            {
                this.seleBackImage = value;
            }
        }

        /// <summary>
        /// Where each thumbnail is drawn, in the item's own coordinates; every item uses this same
        /// rectangle, and the thumbnail is scaled to fill it.
        /// </summary>
        public Rectangle ImageRect { get; set; }
        #endregion
        /// <summary>
        /// Items in insertion order; an item's index in this list fixes its grid cell.
        /// </summary>
        List<TranItem> TranList = new List<TranItem>();
        /// <summary>
        /// Currently selected item, or null after ClearAll.
        /// </summary>
        private TranItem SelTranItem;
        public Tranview()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// The new item becomes the selected one, but ChooseItem is not raised here.
        /// </summary>
        public void AddItem(string tranname, Bitmap thumimage)
        {
            TranItem tranitem = new TranItem();
            tranitem.TranName = tranname;
            tranitem.Size = this.ItemSize;
            #region 
            // The row is the index divided by HNum and the column is the remainder. With HNum 3,
            // ItemSize 100x80 and PaddingAll 10, the fourth item (index 3) gets Top 3/3*(80+10)+10
            // = 100 and Left 0*(100+10)+10 = 10. Positions are fixed when the item is added, so
            // later changes to the layout properties do not move existing items.
            tranitem.Top = this.TranList.Count / this.hNum * (this.itemSize.Height + this.paddingAll) + this.paddingAll;
            if (this.TranList.Count % this.hNum == 0)
            {
                tranitem.Left = this.TranList.Count % this.hNum * (this.itemSize.Width + this.paddingAll) + this.paddingAll;
            }
            else
            {
                tranitem.Left = this.TranList.Count % this.hNum * (this.itemSize.Width + this.paddingAll) + this.paddingAll;
            }
            #endregion
            tranitem.ThumImage = thumimage;
            tranitem.MouseDown += new MouseEventHandler(this.tranitem_MouseDown);
            tranitem.Paint += new PaintEventHandler(this.tranitem_Paint);
            tranitem.BackColor = Color.White;
            // Setting Parent adds the item to this control's children, which is what makes it show
            // and scroll with the control.
            tranitem.Parent = this;
            this.TranList.Add(tranitem);

            // The previous selection is cleared first so that only one item carries IsSelected.
            if (this.SelTranItem != null)
            {
                this.SelTranItem.IsSelected = false;
            }
            tranitem.IsSelected = true;
            this.SelTranItem = tranitem;
        }

        /// <summary>
        /// The background image is stretched over the whole item. If SeleBackImage or the image for
        /// the current state is missing, the item's BackColor shows instead.
        /// </summary>
        private void tranitem_Paint(object sender, PaintEventArgs e)
        {
            TranItem item = (TranItem)sender;
            Graphics g = e.Graphics;
            Rectangle PRect = new Rectangle(0, 0, item.Width, item.Height);
            if (item.IsSelected)
            {
                if (this.SeleBackImage != null && this.SeleBackImage.Selected != null)
                {
                    g.DrawImage(this.SeleBackImage.Selected, PRect);
                }
            }
            else 
            {
                if (this.SeleBackImage != null && this.SeleBackImage.Default != null)
                {
                    g.DrawImage(this.SeleBackImage.Default, PRect);
                }
            }
            if (item.ThumImage != null)
            {
                g.DrawImage((Image)item.ThumImage, this.ImageRect, 0, 0, item.ThumImage.Width, item.ThumImage.Height, GraphicsUnit.Pixel);
            }
        }

        private void tranitem_MouseDown(object sender, MouseEventArgs e)
        {
            TranItem item = (TranItem)sender;
            if (this.SelTranItem != null)
            {
                this.SelTranItem.IsSelected = false;
            }
            item.IsSelected = true;
            this.SelTranItem = item;
            ShowSelectedItem(SelTranItem);
            if (this.ChooseItem != null)
            {
                this.ChooseItem(item.TranName);
            }
        }

        /// <summary>
        /// Selects the first item whose name matches and raises ChooseItem just as a click would;
        /// an unknown name changes nothing.
        /// </summary>
        public void SelectItem(string tranname)
        {
            foreach (TranItem item in this.TranList)
            {
                if (item.TranName == tranname)
                {
                    if (this.SelTranItem != null)
                    {
                        this.SelTranItem.IsSelected = false;
                    }
                    item.IsSelected = true;
                    this.SelTranItem = item;
                    ShowSelectedItem(SelTranItem);
                    if (this.ChooseItem != null)
                    {
                        this.ChooseItem(item.TranName);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Forces an immediate repaint on each scroll so the items redraw at their new positions.
        /// </summary>
        private void Tranview_Scroll(object sender, ScrollEventArgs e)
        {
            this.Refresh();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            this.Refresh();
        }

        /// <summary>
        /// Disposes every item and drops the selection. Placement counts TranList, so the next
        /// added item goes back to the first grid cell.
        /// </summary>
        internal void ClearAll()
        {
            foreach (TranItem item in this.TranList)
            {
                item.Dispose();
            }
            this.TranList.Clear();
            this.SelTranItem = null;
        }
        #region 滚动相关
        /// <summary>
        /// Does nothing for a null item or for one that already lies fully inside the visible
        /// height.
        /// </summary>
        public void ShowSelectedItem(TranItem item)
        {
            if (item == null)
                return;
            int width = -1;
            if (item.Top < 0)
                width = VerticalScroll.Value + item.Top;
            else if (item.Top + item.Height > this.Height)
                width = item.Top + item.Height - DisplayRectangle.Top - this.Height;
            else
                return;
            if (width > this.VerticalScroll.Maximum)
            {
                width = this.VerticalScroll.Maximum;
                return;
            }
            if (width < this.VerticalScroll.Minimum)
                width = this.VerticalScroll.Minimum;

        }
        #endregion
    }



}
