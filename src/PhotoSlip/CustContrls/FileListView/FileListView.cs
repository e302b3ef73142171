/*
 * Lays out FileItem child controls in a grid of HNum columns inside a scrollable user control,
 * lets the user reorder them by dragging, and scrolls smoothly on the mouse wheel. AddItem wires
 * each item's events to private handlers here; these update ItemList and the item bounds, then
 * forward to this control's own events. A drag runs through the states kept in DrpStart. MouDown
 * arms it, the first real move opens a half-transparent borderless form showing the item's image
 * while the yellow panel1 marks the insertion gap, and MouUp moves the item to InsertId. The wheel
 * sets a direction and a tick count that timer1 spends one pixel per tick.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace PhotoSlip.CustContrls.FileListView
{
    /// <summary>
    ///     自绘拖动多张图片预览
    /// </summary>
    public partial class FileListView : UserControl
    {
        /// <summary>
        /// Raised after a drop that reaches one of the two reordering branches in fileItem_MouUp;
        /// by then ItemList already holds the new order.
        /// </summary>
        public delegate void ChangOrderDel();

        /// <summary>
        /// Receives the removed item's PImageFile; it is called before the item is taken out of
        /// ItemList and disposed.
        /// </summary>
        public delegate void DelItemDel(object FileInforObj);

        /// <summary>
        /// Passed on unchanged from each item's GetInfo event, with the item as sender.
        /// </summary>
        public delegate void GetInfoDel(object sender, object FileInforObj);

        /// <summary>
        /// True when ItemList became empty, false when it holds items; AddItem, fileItem_DelItem
        /// and ClearAll each decide when to send it.
        /// </summary>
        public delegate void IsEmptyDel(bool IsEmpty);

        /// <summary>
        /// Receives the item's PImageFile and the integer the item reported with its rotate event.
        /// </summary>
        public delegate void RotatStatDel(object FileInforObj, int x);

        /// <summary>
        /// Receives the item as sender and its PImageFile; the object the item raised is not passed
        /// on.
        /// </summary>
        public delegate void SteupItemDel(object sender, object FileInforObj);

        /// <summary>
        ///     删除按键
        /// </summary>
        private Rectangle delRect;
        /// <summary>
        ///     左旋按键
        /// </summary>
        private Rectangle leftRect;
        /// <summary>
        ///     右旋按键
        /// </summary>
        private Rectangle rightRect;
        /// <summary>
        ///     设置按键
        /// </summary>
        private Rectangle steupRect;

        /// <summary>
        ///     缩微图
        /// </summary>
        private Rectangle thumImageRect;

        /// <summary>
        ///     文件名称
        /// </summary>
        private Rectangle titleRect;
        /// <summary>
        /// Scratch list that AddArray refills before each item is built; it is handed to the
        /// FileItem constructor.
        /// </summary>
        private ArrayList ArrList = new ArrayList();

        /// <summary>
        ///     鼠标还原图片
        /// </summary>
        private Image backImage;

        /// <summary>
        /// Drag state: 0 is idle, 1 means pressed on an item with no ghost form yet, 2 means the
        /// ghost form is shown and the insertion point is being tracked.
        /// </summary>
        private int DrpStart;

        /// <summary>
        ///     鼠标当前的位置
        /// </summary>
        private Point FLastPosition, OldPoint;

        /// <summary>
        /// Borderless half-opaque window that follows the cursor while dragging; it is created in
        /// fileItem_Moudrp and disposed in fileItem_MouUp.
        /// </summary>
        private Form DragForm;
        private PictureBox TempPic;
        /// <summary>
        /// The item under the cursor during a drag, other than the dragged one; it is null over
        /// gaps.
        /// </summary>
        private FileItem MousDownItem;
        /// <summary>
        /// The item that received the last mouse press; its index in ItemList is the source
        /// position of a drop.
        /// </summary>
        private FileItem DragItem;

        /// <summary>
        /// Display order: AddItem places index i in row i / hNum and column i % hNum.
        /// </summary>
        private List<FileItem> ItemList = new List<FileItem>();

        /// <summary>
        /// Backing fields for the public events; the custom accessors combine delegates into these,
        /// so handlers are called directly after a null check.
        /// </summary>
        private RotatStatDel rotatStatuHandler;
        private DelItemDel delItemHandler;
        private SteupItemDel steupItemHandler;
        private GetInfoDel getInfoHandler;
        private ChangOrderDel changOrderHandler;
        private IsEmptyDel isEmptyHandler;

        /// <summary>
        ///     按钮宽向间距
        /// </summary>
        private int  hNum = 4;

        /// <summary>
        ///     单项组合大小
        /// </summary>
        private Size itemSize;

        /// <summary>
        /// Index in ItemList before which the dragged item is inserted on drop, from 0 to
        /// ItemList.Count; -1 means no target yet, and fileItem_MouUp then leaves the order alone.
        /// </summary>
        private Int32 InsertId = -1;

        /// <summary>
        ///     边界间距
        /// </summary>
        private int paddingAll = 2;

        /// <summary>
        ///     自动滚动速度
        /// </summary>
        private int sumstep = 30;
        #region

        /// <summary>
        ///     缩微图
        /// </summary>
        public Rectangle ThumImageRect
        {
            // AddArray copies the six layout rectangles into ArrList each time an item is created.
            get { return thumImageRect; }
            set { thumImageRect = value; }
        }

        /// <summary>
        ///     删除按键
        /// </summary>
        public Rectangle DelRect
        {
            get { return delRect; }
            set { delRect = value; }
        }

        /// <summary>
        ///     左旋按键
        /// </summary>
        public Rectangle LeftRect
        {
            get { return leftRect; }
            set { leftRect = value; }
        }

        /// <summary>
        ///     右旋按键
        /// </summary>
        public Rectangle RightRect
        {
            get { return rightRect; }
            set { rightRect = value; }
        }

        /// <summary>
        ///     设置按键
        /// </summary>
        public Rectangle SteupRect
        {
            get { return steupRect; }
            set { steupRect = value; }
        }

        /// <summary>
        ///     文件名称
        /// </summary>
        public Rectangle TitleRect
        {
            get { return titleRect; }
            set { titleRect = value; }
        }

        #endregion

        /// <summary>
        ///     添加进去数组
        /// </summary>
        private void AddArray()
        {
            // The order is fixed: thumbnail, delete, left rotate, right rotate, setup, title.
            ArrList.Clear();
            ArrList.Add(thumImageRect);
            ArrList.Add(delRect);
            ArrList.Add(leftRect);
            ArrList.Add(rightRect);
            ArrList.Add(steupRect);
            ArrList.Add(titleRect);
        }

        #region

        public FileListView()
        {
            InitializeComponent();
            // Double buffering, with all painting done in WM_PAINT, keeps the many child items
            // from flickering while scrolling or dragging.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // panel1 is the drop marker, as wide as the padding gap so it fits between two items.
            // Its height comes from itemSize, which stays empty until ItemSize is set.
            panel1.Width = paddingAll;
            panel1.Height = itemSize.Height;
            panel1.Visible = false;

            VerticalScroll.LargeChange = (1);
            VerticalScroll.SmallChange = (1);
        }

        public List<FileItem> FileItemList
        {
            // Returns the live list, not a copy; changes made through it skip the layout, disposal
            // and events handled in this class.
            get { return ItemList; }
        }

        /// <summary>
        ///     鼠标还原图片
        /// </summary>
        public Image BackImage
        {
            get { return backImage; }

            set
            {
                // Each item receives the image that is current at the time it is added.
                backImage = value;
            }
        }

        /// <summary>
        ///     单项组合大小
        /// </summary>
        public Size ItemSize
        {
            get { return itemSize; }
            set
            {
                itemSize = value;
                // Keeps the drop marker as tall as one item.
                panel1.Height = itemSize.Height;
            }
        }

        /// <summary>
        ///     按钮宽向间距
        /// </summary>
        public int HNum
        {
            // Number of columns per row; AddItem divides by it, so it must not be zero.
            get { return hNum; }
            set { hNum = value; }
        }

        /// <summary>
        ///     边界间距
        /// </summary>
        public int PaddingAll
        {
            get { return paddingAll; }
            set
            {
                paddingAll = value;
                // The marker width follows the gap between items.
                panel1.Width = paddingAll;
                panel1.Location = new Point(paddingAll, paddingAll);
            }
        }

        #region   删除按键
        /// <summary>
        ///     删除按键
        /// </summary>
        [Category("删除按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap DelNornal { get; set; }

        [Category("删除按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap DelUp { get; set; }

        [Category("删除按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap DelDown { get; set; }

        [Category("删除按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap DelDisabled { get; set; }

        #endregion

        #region 左旋按键

        /// <summary>
        ///     左旋按键
        /// </summary>
        [Category("左旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap LeftNornal { get; set; }

        [Category("左旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap LeftUp { get; set; }

        [Category("左旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap LeftDown { get; set; }

        [Category("左旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap LeftDisabled { get; set; }

        #endregion

        #region  右旋按键

        /// <summary>
        ///     右旋按键
        /// </summary>
        [Category("右旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap RightNornal { get; set; }

        [Category("右旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap RightUp { get; set; }

        [Category("右旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap RightDown { get; set; }

        [Category("右旋按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap RightDisabled { get; set; }

        #endregion

        #region  设置按键

        /// <summary>
        ///     设置按键
        /// </summary>
        [Category("设置按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap SteupNornal { get; set; }

        [Category("设置按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap SteupUp { get; set; }

        [Category("设置按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap SteupDown { get; set; }

        [Category("设置按键")]
        [Description("删除按键")]
        [DefaultValue("")]
        public Bitmap SteupDisabled { get; set; }

        #endregion
        #endregion

        #region  自定义事件

        /// <summary>
        /// The add and remove accessors store subscribers in the private handler fields, which the
        /// item handlers below invoke.
        /// </summary>
        public event RotatStatDel RotatStatu
        {
            add { rotatStatuHandler = (RotatStatDel)Delegate.Combine(rotatStatuHandler, value); }
            remove { rotatStatuHandler = (RotatStatDel)Delegate.Remove(rotatStatuHandler, value); }
        }

        public event DelItemDel DelItem
        {
            add { delItemHandler = (DelItemDel)Delegate.Combine(delItemHandler, value); }
            remove { delItemHandler = (DelItemDel)Delegate.Remove(delItemHandler, value); }
        }

        public event SteupItemDel SteupItem
        {
            add { steupItemHandler = (SteupItemDel)Delegate.Combine(steupItemHandler, value); }
            remove { steupItemHandler = (SteupItemDel)Delegate.Remove(steupItemHandler, value); }
        }

        public event GetInfoDel GetInfo
        {
            add { getInfoHandler = (GetInfoDel)Delegate.Combine(getInfoHandler, value); }
            remove { getInfoHandler = (GetInfoDel)Delegate.Remove(getInfoHandler, value); }
        }

        public event ChangOrderDel ChangOrder
        {
            add { changOrderHandler = (ChangOrderDel)Delegate.Combine(changOrderHandler, value); }
            remove { changOrderHandler = (ChangOrderDel)Delegate.Remove(changOrderHandler, value); }
        }

        public event IsEmptyDel IsEmpty
        {
            add { isEmptyHandler = (IsEmptyDel)Delegate.Combine(isEmptyHandler, value); }
            remove { isEmptyHandler = (IsEmptyDel)Delegate.Remove(isEmptyHandler, value); }
        }

        #endregion

        /// <summary>
        ///     添加ITEM项目
        /// </summary>
        /// <param name="FileInfoP"></param>
        public void AddItem(object FileInfoP)
        {
           // Stops any wheel scroll still running before the new item is placed.
           if(this.timer1.Enabled==true)
           {
               this.timer1.Enabled = false;
           }
            AddArray();
            var FileItem = new FileItem(FileInfoP, ArrList, itemSize, backImage);
            // The row is Count / hNum and the column is Count % hNum. Child coordinates of a
            // scrolled control are relative to the visible area, so the current scroll offset is
            // subtracted. Example: hNum 4, ItemSize 100x120, padding 2, 5 items present, scrolled
            // to 0: row 1, Top = 1*122+2 = 124.
            FileItem.Top = ItemList.Count/hNum*(itemSize.Height + paddingAll) + paddingAll - this.VerticalScroll.Value;
            // Both branches give column*(width+padding)+padding, since column 0 yields padding
            // either way; in the example above, column 1 gives Left = 102+2 = 104.
            if (ItemList.Count%hNum == 0)
            {
                FileItem.Left = ItemList.Count%hNum*itemSize.Width + paddingAll;
            }
            else
            {
                FileItem.Left = ItemList.Count%hNum*(itemSize.Width + paddingAll) + paddingAll;
            }
           
            // The item's events are routed to the handlers here, which keep ItemList in step and
            // forward to this control's subscribers.
            FileItem.RotatStatu += new FileItem.RotatStatDel(fileItem_RotatStatu);
            FileItem.DelItem += new FileItem.DelItemDel(fileItem_DelItem);
            FileItem.SteupItem += new FileItem.SteupItemDel(fileItem_SteupItem);
            FileItem.GetInfo += new FileItem.GetInfoDel(fileItem_GetInfo);
            FileItem.Moudrp += new FileItem.MoudrpDel(fileItem_Moudrp);
            FileItem.MouDown += new FileItem.MouDownDel(fileItem_MouDown);
            FileItem.MouUp += new FileItem.MouUpDel(fileItem_MouUp);
            FileItem.MouseLeave += new EventHandler(fileItem_MouseLeave);
            // Setting Parent adds the item to this control's Controls.
            FileItem.Parent = this;
           
            FileItem.BackColor = Color.Transparent;
            ItemList.Add(FileItem);
            // Only the change from empty to one item is reported here.
            if (isEmptyHandler != null)
            {
                if (ItemList.Count == 1)
                {
                    isEmptyHandler(false);
                }
            }
        }

        private void fileItem_MouseLeave(object sender, EventArgs e)
        {
            // Bounds moved to the origin gives this control's own area in client coordinates.
            // Moving from one item to another inside the list keeps the hover state; only leaving
            // the whole control clears it on every item.
            var clientPoint = PointToClient(Control.MousePosition);
            var clientRectangle = Bounds;
            clientRectangle.X = 0;
            clientRectangle.Y = 0;
            if (!clientRectangle.Contains(clientPoint))
            {
                foreach (FileItem fileitems in ItemList)
                {
                    fileitems.IsEnter = false;
                    fileitems.Painbackimage();
                    fileitems.Refresh();
                }
            }
        }

        private void fileItem_GetInfo(object sender, object FileInforObj)
        {
            if (getInfoHandler != null)
            {
                getInfoHandler(sender, FileInforObj);
            }
        }

        private void fileItem_SteupItem(object sender, object FileInforObj)
        {
            var temppan = (FileItem) sender;
            if (steupItemHandler != null)
            {
                steupItemHandler(sender, temppan.PImageFile);
            }
        }

        private void fileItem_DelItem(object sender)
        {
            var thissender = (FileItem) sender;
            var index = ItemList.IndexOf(thissender);
            var tempRect = thissender.Bounds;
            // Each following item takes the bounds of the one before it, starting with the removed
            // item's, so the grid closes the gap without recomputing rows. Example: removing index
            // 1 of 4 moves item 2 to item 1's place and item 3 to item 2's old place.
            for (var i = index + 1; i < ItemList.Count; i++)
            {
                var rect = ItemList[i].Bounds;
                ItemList[i].Bounds = tempRect;
                tempRect = rect;
            }
            // Subscribers are told before the item is removed and disposed.
            if (delItemHandler != null)
            {
                delItemHandler(thissender.PImageFile);
            }

            ItemList.Remove(thissender);
            thissender.Dispose();
            // Unlike AddItem, this reports after every removal, sending false while items remain.
            if(isEmptyHandler!=null)
            {
                if (ItemList.Count == 0)
                {
                    isEmptyHandler(true);
                }
                else
                {
                    isEmptyHandler(false);
                }
            }
        }

        private void fileItem_RotatStatu(object sender, int x)
        {
            var temppan = (FileItem) sender;
            if (rotatStatuHandler != null)
            {
                rotatStatuHandler(temppan.PImageFile, x);
            }
        }

        public void ClearAll()
        {
            // Disposing a child control removes it from Controls. IsEmpty(true) is raised even if
            // the list was already empty.
            foreach (var temppan in ItemList)
            {
                temppan.Dispose();
            }
            ItemList.Clear();
            if (isEmptyHandler != null)
            {
                isEmptyHandler(true);
            }
        }

        private void fileItem_MouUp(object sender, Point Point)
        {
            // Resets the drag state and marker whether or not a drop target was found.
            DrpStart = 0;
            panel1.Visible = false;
            if (DragForm != null)
            {
                DragForm.Dispose();
            }
            // The drag sets Parent.Cursor, so both Parent and its parent get the default cursor
            // back; both must be non-null.
            Parent.Cursor = Cursors.Default;
            Parent.Parent.Cursor = Cursors.Default;
            Cursor = Cursors.Default;
            var index = ItemList.IndexOf(DragItem);
            // No target was found during the drag, as with a plain click or a cursor that never
            // crossed an item's half.
            if (InsertId == -1)
            {
                return;
            }
            // Moving earlier: items from InsertId up to index-1 each take the next item's bounds,
            // the dragged item takes slot InsertId's bounds, then the list entries shift up by
            // one. Example: with index 3 and InsertId 1, items 1 and 2 take the places of 2 and 3,
            // item 3 takes place 1, and the list becomes 0,3,1,2.
            if (index > InsertId)
            {
                var tempRect = ItemList[InsertId].Bounds;
                var item = ItemList[index];
                for (var i = InsertId; i < index; i++)
                {
                    ItemList[i].Bounds = ItemList[i + 1].Bounds;
                }
                ItemList[index].Bounds = tempRect;

                for (var i = index; i > InsertId; i--)
                {
                    ItemList[i] = ItemList[i - 1];
                }
                ItemList[InsertId] = item;
                if (changOrderHandler != null)
                {
                    changOrderHandler();
                }
            }
            // Moving later: taking out the dragged item shifts the target back by one, so it lands
            // in slot InsertId-1. Items index+1 to InsertId-1 take their predecessor's bounds,
            // walking downward so each reads an unchanged one. Example: with index 0 and InsertId
            // 3, items 1 and 2 take places 0 and 1, item 0 takes place 2, and the list becomes
            // 1,2,0,3. When InsertId equals index, neither branch runs.
            if (index < InsertId)
            {
                var tempRect = ItemList[InsertId - 1].Bounds;
                var item = ItemList[index];
                for (var i = InsertId - 1; i > index; i--)
                {
                    ItemList[i].Bounds = ItemList[i - 1].Bounds;
                }
                ItemList[index].Bounds = tempRect;

                for (var i = index; i < (InsertId -1); i++)
                {
                    ItemList[i] = ItemList[i + 1];
                }
                ItemList[InsertId - 1] = item;
                if (changOrderHandler != null)
                {
                    changOrderHandler();
                }
            }
        }

        private void fileItem_MouDown(object sender, Point Point)
        {
            // A running wheel scroll would move items under the cursor as a drag starts.
            if (timer1.Enabled)
                timer1.Enabled = false;
            // Clears the previous drop target so a click without a drag does not reorder.
            InsertId = -1;
            // The press position is in screen coordinates, since it is converted with
            // PointToClient below; fileItem_Moudrp compares against it to ignore a move report at
            // the press point.
            OldPoint = Point;
            var thissender = (FileItem) sender;
            DragItem = thissender;
            DrpStart = 1;
            FLastPosition = PointToClient(Point);
            Focus();
        }

        private void fileItem_Moudrp(object sender, Point Point, Image PanBmp, int xL, int yL)
        {
            // A move report at the exact press position is not a drag; OldPoint is cleared so the
            // next report at that point does count.
            if (Point == OldPoint)
            {
                OldPoint = new Point(0, 0);
                return;
            }
            var thissender = (FileItem) sender;

            if (DrpStart == 1)
            {
                // On the first real move, builds a ghost window the size of the item, placed so
                // the cursor keeps the offset (xL, yL) it had inside the item.
                DragForm = new Form();
                DragForm.FormBorderStyle = FormBorderStyle.None;
                DragForm.MinimumSize = new Size(thissender.Width, thissender.Height);
                DragForm.Size = new Size(thissender.Width, thissender.Height);
                DragForm.StartPosition = FormStartPosition.Manual;
                DragForm.Location = new Point(Point.X - xL, Point.Y - yL);


                TempPic = new PictureBox();
                TempPic.Location = new Point(0, 0);
                TempPic.Size = DragForm.Size;
                TempPic.Image = PanBmp;
                DragForm.Name = "dragform";
                DragForm.Controls.Add(TempPic);
                DragForm.ShowInTaskbar = false;
                DragForm.Show();
                // Opacity is set after Show; state 2 makes sure the window is built once per drag.
                DragForm.Opacity = 0.5;
                DrpStart = 2;
            }

            if (DrpStart == 2)
            {

                // Keeps the marker above the item controls, which are also children of this
                // control.
                panel1.BringToFront();
                // Point is in screen coordinates, so the client area is converted to screen to
                // test it. Outside the list, the ghost is hidden and a No cursor is shown.
                var clientRectangle = RectangleToScreen(ClientRectangle);
                if (!clientRectangle.Contains(Point))
                {
                    DragForm.Visible = false;
                    Parent.Cursor = Cursors.No;
                }
                else
                {
                    DragForm.Visible = true;
                    Parent.Cursor = Cursors.Default;
                }
                DragForm.Location = new Point(Point.X - xL, Point.Y - yL);

                var renewLocation = PointToClient(Point);
                MousDownItem = GetListViewItem(renewLocation, thissender);
                if (MousDownItem != null)
                {
                    // The target is split at half its width: the left half inserts before it, the
                    // right half after it. Example: with width 100 and the cursor at x 70 inside
                    // the item, it is in the right half, so the marker goes at its right edge and
                    // InsertId = index+1.
                    var rect1 = new Rectangle(0, 0, MousDownItem.Width/2, MousDownItem.Height);
                    var rect2 = new Rectangle(MousDownItem.Width/2, 0, MousDownItem.Width/2, MousDownItem.Height);
                    Point tempP = MousDownItem.PointToClient(Point);
                    if (rect1.Contains(tempP))
                    {
                        panel1.Visible = true;
                        // The marker sits in the gap just left of the target.
                        panel1.Left = MousDownItem.Left - panel1.Width;
                        panel1.Top = MousDownItem.Top;
                        panel1.Height = MousDownItem.Height;
                        InsertId = ItemList.IndexOf(MousDownItem);
                    }
                    if (rect2.Contains(tempP))
                    {
                        panel1.Visible = true;
                        panel1.Left = MousDownItem.Right;
                        panel1.Top = MousDownItem.Top;
                        panel1.Height = MousDownItem.Height;
                        InsertId = ItemList.IndexOf(MousDownItem) + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Each visible item's display area is converted through screen coordinates to this
        /// control's client coordinates. The first one that contains lP and is not TempPan is
        /// returned; otherwise the result is null.
        /// </summary>
        private FileItem GetListViewItem(Point lP, FileItem TempPan)
        {
            foreach (FileItem fileitem in ItemList)
            {
                if (fileitem.Visible == true)
                {
                    Rectangle itemBounds = fileitem.RectangleToScreen(fileitem.DisplayRectangle);
                    Rectangle clientnew = RectangleToClient(itemBounds);

                    if (clientnew.Contains(lP) && fileitem != TempPan)
                    {
                        return fileitem;
                    }
                }
            }
            return null;
        }


        private void FileListView_Scroll(object sender, ScrollEventArgs e)
        {
            // Repaints the whole control, including its children, after each scroll.
            Refresh();
        }


        private void FileListView_MouseLeave(object sender, EventArgs e)
        {
        }

        #region 滚动条
        /// <summary>
        /// base.OnMouseWheel is not called, so the default wheel scroll does not happen. Each notch
        /// starts a timed scroll of one pixel per tick instead, and notches that arrive while it
        /// runs are ignored.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if(this.timer1.Enabled==true)
            {
                return;
            }
            stepint = 0;
            sumstep = 30;
            // The tick count is four rows of item height plus padding; near the top, the current
            // offset is added. Example: with height 120 and padding 2 this gives 488 ticks, or 538
            // when Value is 50.
            if(this.VerticalScroll.Value<(this.itemSize.Height+this.paddingAll))
            {
              sumstep=(this.itemSize.Height + paddingAll)*4+this.VerticalScroll.Value;
            }
            else 
            {
                sumstep = (this.itemSize.Height + paddingAll) * 4;
            }
            // A negative Delta (wheel turned toward the user) scrolls down.
            if(e.Delta<0)
            {
                stepint++;
            }
            else
            {
                stepint--;
            }
            this.timer1.Enabled = true;
        }


        /// <summary>
        /// Pixels added to VerticalScroll.Value per tick: +1, -1, or 0 when idle.
        /// </summary>
        int stepint = 0;//自动卷滚动
        private void timer1_Tick(object sender, EventArgs e)
        {
            // sumstep counts the remaining ticks; each tick moves the scroll by stepint until the
            // count runs out or an end is reached.
            if (sumstep > 0)
            {
                int temp=this.VerticalScroll.Value;
                if ((temp += stepint) > 0)
                {
                    // A step past Maximum, which the setter rejects with an exception, clamps to
                    // Maximum and ends the run.
                    this.VerticalScroll.Value = Math.Min(temp, this.VerticalScroll.Maximum);
                    if (this.VerticalScroll.Value < this.VerticalScroll.Maximum)
                    {
                        sumstep--;
                    }
                    else
                    {
                        
                        sumstep = 0;
                        timer1.Enabled = false;
                    }
                }
                else
                {
                    // Reaching or passing 0 pins the view to the top and ends the run.
                    this.VerticalScroll.Value = 0;
                    sumstep = 0;
                    timer1.Enabled = false;
                }
            }
            else
            {
                // With the count spent, the direction is reset so the next wheel event starts
                // clean.
                stepint = 0;
                timer1.Enabled = false;
            }
        }
        #endregion
    }
}
