/*
 * Lays out a grid of EffectItem child controls, paints each one and keeps at most one of them
 * selected. MaxItem, HNum, ItemSize and PaddingAll must be set before AddItems creates the items.
 * EffShowRect, TitleRect and ItemBackImage are read on every paint. A mouse press moves the
 * selection and raises ChangItem, while SetSelectItem moves it from outside without raising it,
 * and SelEffItem holds the selection for both paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PhotoSlip.Wizard.Frm_Preview;

namespace PhotoSlip.CustContrls.EffectView
{
    public partial class EffectView : UserControl
    {
        /// <summary>
        /// Signature of ChangItem: the object last stored in FileInforObj and the clicked item's
        /// position in EffItemList.
        /// </summary>
        public delegate void ChangItemDel(object fileinforobj, int index);
        private int maxItem;
        /// <summary>
        /// 最大數量
        /// </summary>
        public int MaxItem
        {
            get { return maxItem; }
            set { maxItem = value; }
        }
        private int hNum;
        /// <summary>
        /// 水平方向的数量
        /// </summary>
        public int HNum
        {
            get { return hNum; }
            set { hNum = value; }
        }
        private int paddingAll;
        /// <summary>
        /// 內邊距
        /// </summary>
        public int PaddingAll
        {
            get { return paddingAll; }
            set { paddingAll = value; }
        }
        private Rectangle effShowRect = new Rectangle();
        /// <summary>
        /// 特效圖片的大小和位置
        /// </summary>
        public Rectangle EffShowRect
        {
            get { return effShowRect; }
            set { effShowRect = value; }
        }
        private Rectangle titleRect = new Rectangle();
        /// <summary>
        /// 特效名稱的位置和大小
        /// </summary>
        public Rectangle TitleRect
        {
            get { return titleRect; }
            set { titleRect = value; }
        }
        /// <summary>
        /// Items are kept in creation order, so a list index matches the grid position counted row
        /// by row.
        /// </summary>
        private List<EffectItem> effItemList = new List<EffectItem>();
        /// <summary>
        /// 子項列表
        /// </summary>
        public List<EffectItem> EffItemList
        {
            get { return effItemList; }
        }
        private Size itemSize;
        /// <summary>
        /// 子項的大小
        /// </summary>
        public Size ItemSize
        {
            get { return itemSize; }
            set { itemSize = value; }
        }
        private ControlImage itemBackImage;
        /// <summary>
        /// 子項圖片
        /// </summary>
        public ControlImage ItemBackImage
        {
            get { return itemBackImage; }
            set { itemBackImage = value; }
        }
        private Image selbackImage;
        /// <summary>
        /// 被选中时的背景图
        /// </summary>
        public Image SelBackImage
        {
            get { return selbackImage; }
            set { selbackImage = value; }
        }
        private object fileInforObj;
        public object FileInforObj
        {
            get { return fileInforObj; }
            set { fileInforObj = value; }
        }
        /// <summary>
        /// Null until the first selection; both selection paths turn its IsSelected off before
        /// replacing it.
        /// </summary>
        private EffectItem SelEffItem;


        public event ChangItemDel ChangItem;
        /// <summary>
        /// 添加子項
        /// </summary>
        public void AddItems()
        {
            // Each call appends MaxItem more items, and positions come from effItemList.Count, so
            // a second call continues the grid after the existing items. HNum must be nonzero
            // because it is used as a divisor.
            for (int i = 0; i < MaxItem; ++i)
            {
                EffectItem effitem = new EffectItem();
                effitem.Size = ItemSize;
                // Row is Count / HNum and column is Count % HNum. With HNum 3, ItemSize 100x80 and
                // PaddingAll 10, the fifth item (Count 4) gets Top 1*90+10 = 100 and Left 1*110+10
                // = 120.
                effitem.Top = (effItemList.Count / hNum) * (itemSize.Height + paddingAll) + paddingAll;
                if (maxItem % hNum == 0)
                {
                    effitem.Left = (effItemList.Count % hNum) * (itemSize.Width + paddingAll) + paddingAll;
                }
                else
                {
                    effitem.Left = (effItemList.Count % hNum) * (itemSize.Width + paddingAll) + paddingAll;
                }
                effitem.MouseDown += new MouseEventHandler(effitem_MouseDown);
                effitem.Paint += new PaintEventHandler(effitem_Paint);
                effitem.Parent = this;
                this.effItemList.Add(effitem);
            }
        }
        public EffectView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 子項繪製
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void effitem_Paint(object sender, PaintEventArgs e)
        {
            EffectItem effitem = (EffectItem)sender;
            Graphics g = e.Graphics;
            // The background is drawn unscaled at the item's origin, picking the selected or
            // default picture by IsSelected.
            if (ItemBackImage != null)
            {
                if (effitem.IsSelected)
                {
                    g.DrawImage(ItemBackImage.Selected,new Point(0,0));
                }
                else
                {
                    g.DrawImage(ItemBackImage.Default, new Point(0, 0));
                }
            }
            if (effitem.ThumImage != null)
            {
                // The thumbnail is scaled into EffShowRect, in the item's own coordinates.
                g.DrawImage(effitem.ThumImage, EffShowRect.X, EffShowRect.Y, EffShowRect.Width, EffShowRect.Height);
            }
            if (effitem.EffectName != String.Empty)
            {
                Font font = new Font("Microsoft Sans Serif", 8);
                var brush = new SolidBrush(Color.Black);
                Graphics gs = this.CreateGraphics();
                string title = effitem.EffectName;
                SizeF ss = g.MeasureString(title, font);
                string stemp = title;
                // A name that is too wide loses one character at a time until it fits
                // TitleRect.Width with the ellipsis added, or until nothing is left. The ellipsis
                // is then appended.
                if (ss.Width > TitleRect.Width)
                {
                    while (gs.MeasureString(stemp + "...", font).Width > TitleRect.Width && (stemp != ""))
                    {
                        stemp = stemp.Remove(stemp.Length - 1);
                    }
                    stemp = stemp + "...";
                }
                gs.Dispose();

                SizeF size = g.MeasureString(stemp, font);
                PointF point = (PointF)TitleRect.Location;
                // Text narrower than TitleRect is centred on the item's width. Otherwise it starts
                // where a TitleRect-wide box would be centred. Y is always TitleRect.Y.
                if (size.Width < TitleRect.Width)
                {
                    point.X = (effitem.Width - size.Width) / 2;
                }
                else
                {
                    point.X = (effitem.Width - TitleRect.Width) / 2;
                }
                e.Graphics.DrawString(stemp, font, brush, point);
                font.Dispose();
                brush.Dispose();
            }
        }
        /// <summary>
        /// 子項單擊
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void effitem_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button selects. The old item is cleared first so that only one item has
            // IsSelected set.
            if (SelEffItem != null)
                SelEffItem.IsSelected = false;
            EffectItem effitem = (EffectItem)sender;
            effitem.IsSelected = true;
            SelEffItem = effitem;
            if (ChangItem != null)
            {
                ChangItem(FileInforObj, effItemList.IndexOf(effitem));
            }
        }
        /// <summary>
        /// 設定選中的項
        /// </summary>
        /// <param name="fileinforObj"></param>
        /// <param name="index"></param>
        public void SetSelectItem(object fileinforObj, int index)
        {
            // FileInforObj is stored even when there are no items yet, so a later click reports
            // it.
            FileInforObj = fileinforObj;
            if (effItemList.Count == 0)
            {
                return;
            }
            if(SelEffItem!=null)
                SelEffItem.IsSelected = false;
            // index must lie within EffItemList, or the list indexer throws. Unlike a click, this
            // raises no ChangItem.
            this.effItemList[index].IsSelected = true;
            SelEffItem = effItemList[index];
            
        }
    }
}
