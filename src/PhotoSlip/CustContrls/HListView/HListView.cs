/*
 * A horizontally scrolling strip of thumbnail panes, each an HlistItem that holds a file object, a
 * thumbnail bitmap and an overlay PictureBox. AddItem(object) starts a thread that marshals
 * EntryPointMethod onto the control's thread, which creates one pane per entry of
 * Fun.FileInforList, placing each by its list index, and selects the pane whose object matches the
 * requested one. Selection, by mouse or through SetObj, is kept in SelectItem, raises
 * SelFileObject and scrolls the pane into view. Panes paint a selected or default frame image and
 * then their thumbnail, which callers supply through GetTranThumImage and the SetSelectItem
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PhotoSlip.CustContrls.HListView
{
    public class HListView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 发生选择的文件类型的事件代理
        /// </summary>
        /// <param name="FileInforObj">文件对象</param>
        public delegate void SelFileObjectDel(object FileInforObj);
        /// <summary>
        /// 发生选择对象的时候激发的特效代理事件
        /// </summary>
        /// <param name="TranPan">实现的效果PAN</param>
        public delegate void SelFileObjTranDel(bool TranPan);
        /// <summary>
        /// 获取缩略图的时候触发的代理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fileInforOBj"></param>
        public delegate void GetTranThumImageDel(object sender, object fileInforOBj);

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// HlistItem集合
        /// </summary>
        private List<HlistItem> paneList = new List<HlistItem>();
        /// <summary>
        /// Panel框的固定大小
        /// </summary>
        private Size itemSize = new Size();

        /// <summary>
        /// 缩略图键大小
        /// </summary>
        private Size thumbailItemSize = new Size();

        /// <summary>
        /// Panel上面显示头像的Rectangle
        /// </summary>
        private Rectangle imageRect = new Rectangle();

        /// <summary>
        /// 缩略图Rectangle
        /// </summary>
        private Rectangle effectimageRect = new Rectangle();//缩略图大小


        /// <summary>
        /// 缩略图间隔 私有变量
        /// </summary>
        private int paddingAll;

        /// <summary>
        /// 图像框的背景，里面有头像框的白色背景
        /// </summary>
        private ControlImage pictureImage;

        /// <summary>
        /// 缩略图
        /// </summary>
        private ControlImage thumbailImage;


        /// <summary>
        /// 当前选择的上一个文件
        /// </summary>
        private HlistItem SelectItem;

        /// <summary>
        /// 点击缩略图或者Hlist文件选择的事件委托
        /// </summary>
        public event SelFileObjectDel SelFileObject;

        /// <summary>
        /// 选择对象发生的过度特效
        /// </summary>
        public event SelFileObjTranDel SelFileObjTran;

        /// <summary>
        /// 缩略图过度完毕之后触发的事件
        /// </summary>
        public event GetTranThumImageDel GetTranThumImage;

        /// <summary>
        /// 是否点击了图片过度效果
        /// </summary>
        private bool IsPicDown = false;

        public HListView()
        {
            // InitializeComponent turns on AutoScroll, so panes placed past the right edge by
            // their index make the horizontal scroll bar appear.
            InitializeComponent();
            

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 代码生成器





        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "HListView";
            this.Size = new System.Drawing.Size(171, 150);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.HListView_Scroll);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// HlistItem集合
        /// </summary>
        internal List<HlistItem> PaneList
        {
            get { return paneList; }
            set { paneList = value; }
        }

        /// <summary>
        /// Panel框的固定大小
        /// </summary>
        public Size ItemSize
        {
            get { return itemSize; }
            // Read only when a pane is created in AddItem, so changing it later does not resize
            // existing panes.
            set { itemSize = value; }
        }

        /// <summary>
        /// 缩略图键大小
        /// </summary>
        public Size ThumbailItemSize
        {
            get { return thumbailItemSize; }
            set { thumbailItemSize = value; }
        }


        /// <summary>
        /// 缩略图键间隔
        /// </summary>
        public int PaddingAll
        {
            get { return paddingAll; }
            set { paddingAll = value; }
        }

        /// <summary>
        /// 图像框的背景，里面有头像框的白色背景
        /// </summary>
        public ControlImage PictureImage
        {
            get { return pictureImage; }
            set { pictureImage = value; }
        }


        /// <summary>
        /// 缩略图
        /// </summary>
        public ControlImage ThumbailImage
        {
            get { return thumbailImage; }
            set { thumbailImage = value; }
        }

        /// <summary>
        /// Panel上面显示头像的Rectangle
        /// </summary>
        public Rectangle ImageRect
        {
            get { return imageRect; }
            set { imageRect = value; }
        }

        /// <summary>
        /// 缩略图Rectangle
        /// </summary>
        public Rectangle EffectImageRect
        {
            get { return effectimageRect; }
            // Used three ways: to place each pane's PictureBox at creation, to hit-test clicks in
            // pane_MouseDown, and as the frame area for ItemType 2 panes in pane_Paint.
            set { effectimageRect = value; }
        }
        /// <summary>
        /// 增加Item
        /// </summary>
        /// <param name="Obj"></param>
        /// <param name="image"></param>
        /// <param name="index"></param>

        public void AddItem(object Obj, Bitmap image, int index)
        {
            HlistItem pane = new HlistItem();
            // Size and the rectangles below are copied at creation, so later changes to ItemSize
            // or EffectImageRect do not move existing panes.
            pane.Size = this.ItemSize;
            pane.Top = 8;
            // Left, set next, puts each pane in a fixed slot given by index rather than by the
            // order of adding, and subtracts the current scroll because a child's Left is measured
            // from the visible area. Example: width 100, padding 10, index 2 and scroll 0 give
            // 110*2+10 = 230; with scroll 50 the result is 180.
            pane.FileInforObj = Obj;
            //这个地方的LEFT需要注意下
            pane.Left = (itemSize.Width + paddingAll) * index + paddingAll - this.HorizontalScroll.Value;
            pane.BackColor = Color.Transparent;
            pane.MouseDown += new MouseEventHandler(this.pane_MouseDown);
            pane.Paint += new PaintEventHandler(this.pane_Paint);
            pane.tempPicBox.Location = this.effectimageRect.Location;
            pane.tempPicBox.Size = this.effectimageRect.Size;
            pane.tempPicBox.DoubleClick += new EventHandler(this.tempPicBox_DoubleClick);
            // The PictureBox shares the pane's MouseDown handler, which recognises it by sender
            // type and reaches the pane through Parent, which is set on the next lines.
            pane.tempPicBox.MouseDown += new MouseEventHandler(this.pane_MouseDown);
            pane.tempPicBox.BackColor = Color.Transparent;
            pane.tempPicBox.SizeMode = PictureBoxSizeMode.StretchImage;
            pane.tempPicBox.Parent = pane;
            // ItemType 1 makes pane_Paint draw the PictureImage frame in ImageRect.
            pane.ItemType = 1;
            pane.Parent = this;
            pane.ThumImage = image;
            paneList.Add(pane);

            // Raised with the new pane as sender, after it is parented and in PaneList, so a
            // handler can load a thumbnail for pane.FileInforObj; until ThumImage is set,
            // pane_Paint draws nothing for the pane.
            if (GetTranThumImage != null)
            {
                //当获取缩略图的时候触发
                GetTranThumImage(pane, pane.FileInforObj);
            }
        }

        /// <summary>
        /// The file object that the next EntryPointMethod run selects; AddItem(object) sets it.
        /// </summary>
        public object ObjFileInfor { get; set; }

        /// <summary>
        /// Only used to find the position of ObjFileInfor; that position then indexes
        /// Fun.FileInforList.
        /// </summary>
        public List<object> ObjList = new List<object>();

        /// <summary>
        /// 线程实体
        /// </summary>
        System.Threading.ThreadStart entryPoint;
        /// <summary>
        /// 线程对象
        /// </summary>
        System.Threading.Thread ConvertWorkThread;

        /// <summary>
        /// Entries still to add before and after the five-slot window around the selected position.
        /// </summary>
        int LeftCount = 0;
        int RightCount = 0;


        private void EntryPointMethod()//添加项方法..如果是当前文件选择的项 那么选择
        {
            // IndexOf gives -1 when the object is not in ObjList, which takes the first branch
            // like any index below 5.
            int index = ObjList.IndexOf(ObjFileInfor);

            // Picks the window added first: index 2 gives entries 0 to 4, and index 7 gives 3 to
            // 7.
            if (index < 5)
            {
                bool IsExit = false;
                for (int i = 0; i < 5; i++)
                {


                    // Guards lists shorter than five. With 3 entries only 0 to 2 are added, and
                    // RightCount becomes -2, so the right-hand loop is skipped.
                    if (i <= Fun.FileInforList.Count - 1)
                    {
                        try
                        {
                            //判断如果当前对象和传入的一致 那么要高亮显示
                            AddItem(Fun.FileInforList[i], null, i);
                            if (Fun.FileInforList[i] == ObjFileInfor)
                            {

                                IsExit = true;

                            }
                        }
                        catch (Exception e)
                        {

                            MessageBox.Show(e.ToString());
                        }

                    }
                }
                if (IsExit)
                {
                    // Runs after the window panes exist, so SetObj finds the match and scrolls to
                    // it before the remaining panes are added.
                    SetObj(ObjFileInfor); //设置选中当前的对象
                }

                // Files after the first five are added on the right.
                LeftCount = 0;
                RightCount = Fun.FileInforList.Count - 5;
            }
            else
            {
                bool IsExit = false;
                // Five entries ending at the selected one, so the selected pane is the last of the
                // window.
                for (int i = index - 4; i < index + 1; i++)
                {


                    if (i <= Fun.FileInforList.Count - 1)
                    {
                        AddItem(Fun.FileInforList[i], null, i);
                        //判断如果当前对象和传入的一致 那么要高亮显示
                        if (Fun.FileInforList[i] == ObjFileInfor)
                        {

                            IsExit = true;
                        }
                    }
                }

                if (IsExit)
                {
                    SetObj(ObjFileInfor); //设置选中当前的对象
                }


                // Example: index 7 in a list of 12 gives LeftCount 3 (entries 0 to 2) and
                // RightCount 4 (entries 8 to 11). Each entry is added once; PaneList order then
                // differs from list order, but positions follow the list index.
                LeftCount = index - 4;
                RightCount = Fun.FileInforList.Count - (index + 1);



            }



            if (LeftCount > 0)
            {
                for (int i = 0; i < LeftCount; i++)
                {
                    // Passing the list index keeps each pane in its own slot even though it is
                    // added after the window.
                    AddItem(Fun.FileInforList[i], null, i);
                }
            }

            if (RightCount > 0)
            {
                // Starts at Count - RightCount, which is 5 in the first branch and index + 1 in
                // the second.
                for (int i = Fun.FileInforList.Count - RightCount; i < Fun.FileInforList.Count; i++)
                {
                    //右侧加载
                    AddItem(Fun.FileInforList[i], null, i);

                }
            }



        }


        /// <summary>
        /// 增加Item项方法
        /// </summary>
        /// <param name="objFileInfor"></param>
        public void AddItem(object objFileInfor)
        {
            ObjFileInfor = objFileInfor;

            // The new thread hands EntryPointMethod to the control's own thread, which creates the
            // items and runs one call after another.
            entryPoint = new System.Threading.ThreadStart(delegate { this.Invoke(new MethodInvoker(this.EntryPointMethod)); });
            ConvertWorkThread = new System.Threading.Thread(entryPoint);
            // AddItem(object) returns before any item exists: the strip is filled by
            // EntryPointMethod once the control's thread runs it, so callers must not expect
            // PaneList to be populated yet.
            ConvertWorkThread.Start();
        }

        private void tempPicBox_DoubleClick(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Handles clicks on both a pane and its PictureBox. e.Location is in the sender's own
        /// coordinates and is tested against ImageRect and EffectImageRect; a click outside both
        /// leaves the selection unchanged.
        /// </summary>
        private void pane_MouseDown(object sender, MouseEventArgs e)
        {
            HlistItem temp = null;
            //点击的效果动画
            if (sender is HlistItem)
            {
                temp = (HlistItem)sender;

            }
            System.Windows.Forms.PictureBox pic;
            if (sender is PictureBox)
            {
                pic = (PictureBox)sender;
                // Depends on AddItem making the pane the PictureBox's Parent.
                temp = (HlistItem)pic.Parent;
                IsPicDown = true;

            }
            Rectangle Rech = this.ImageRect;
            //头像框Rectangle或者缩略图Rectangle区域
            if (Rech.Contains(e.Location) || this.EffectImageRect.Contains(e.Location))
            {
                // Clearing the previous pane first keeps at most one pane selected.
                if (SelectItem != null)
                {//如果上一个选中的项发生了变化
                    SelectItem.IsSelected = false;
                }
                temp.IsSelected = true;
                SelectItem = temp;
                if (this.SelFileObject != null)
                {

                    SelFileObject(SelectItem.FileInforObj);
                }
                // Scrolls before the refresh, so the repaint happens at the new position.
                this.ShowSelectedItem(temp);
                //刷新Control
                SelectItem.Refresh();
            }

            //如果是点击的图片或者有图片的图片框 那么触发以下事件 
            if (sender is PictureBox)
            {
                // Raised for every PictureBox click, whether or not the click hit a rectangle and
                // changed the selection.
                if (SelFileObjTran != null)
                {
                    SelFileObjTran(true);//开始触发文件过度特效
                }
            }
        }

        /// <summary>
        /// Scrolls only when the item lies outside the horizontal bounds; otherwise it returns
        /// without moving. Example: Left -20 with scroll value 50 gives 30. The result is clamped
        /// to the scroll bar's Minimum and Maximum.
        /// </summary>
        private void ShowSelectedItem(HlistItem item)
        {
            if (item == null) { return; }
            // The -1 is never used as a result: each branch either sets adjustX or returns.
            int adjustX = -1;
            if (item.Left < 0)
                adjustX = this.HorizontalScroll.Value + item.Left;
            else if (item.Left + item.Width > this.Width)
                adjustX = item.Left + item.Width - this.DisplayRectangle.Left - this.Width;
            else
                return; //不需移动
            // Right-hand case: Left 150, Width 100, control width 171 and DisplayRectangle.Left
            // -50 (scrolled by 50) give 150+100+50-171 = 129, the old scroll plus the 79 pixels
            // the pane overhangs.
            if (adjustX > this.HorizontalScroll.Maximum)
                adjustX = this.HorizontalScroll.Maximum;
            else if (adjustX < this.HorizontalScroll.Minimum)
                adjustX = this.HorizontalScroll.Minimum;
            // The AutoScrollPosition setter takes a positive offset, though its getter returns
            // negative values.
            this.AutoScrollPosition = new Point(adjustX, 0);
        }

        private void pane_Paint(object sender, PaintEventArgs e)
        {
            // The cast works because AddItem attaches this handler only to HlistItem panes.
            HlistItem pane = (HlistItem)sender;
            Graphics gra = e.Graphics;
            // Until a thumbnail is set, not even the frame is drawn.
            if (pane.ThumImage == null) return;
            // The frame is drawn first, so the thumbnail drawn at the end, with the whole source
            // bitmap scaled into pane.DrawImageRect, lies on top of it.
            if (pane.ItemType == 1)
            {
                //如果头像框的图片为空
                if (this.PictureImage != null)
                {

                    //如果是选中的那么绘制选中的图片 否则显示默认的图片
                    if (pane.IsSelected)
                    {
                        if (this.PictureImage.Selected != null)
                        {
                            gra.DrawImage(this.PictureImage.Selected, this.imageRect);
                        }

                    }
                    else
                    {
                        if (this.PictureImage.Default != null)
                        {
                            gra.DrawImage(this.PictureImage.Default, this.imageRect);
                        }
                    }
                }
                else
                {
                    // With no frame images set, the pane only gets a transparent background.
                    pane.BackColor = Color.Transparent;
                }
                //如果是缩略图
            }
            else if (pane.ItemType == 2)
            {
                if (this.ThumbailImage != null)
                {
                    //如果是选中的那么绘制选中的图片 否则显示默认的图片
                    if (pane.IsSelected)
                    {
                        if (this.ThumbailImage.Selected != null)
                        {
                            gra.DrawImage(this.ThumbailImage.Selected, this.EffectImageRect);
                        }

                    }
                    else
                    {
                        if (this.ThumbailImage.Default != null)
                        {
                            gra.DrawImage(this.ThumbailImage.Default, this.EffectImageRect);
                        }
                    }
                }
                else
                {
                    pane.BackColor = Color.Transparent;
                }

            }



            //绘制缩略图
            gra.DrawImage(pane.ThumImage, pane.DrawImageRect, 0, 0, pane.ThumImage.Width, pane.ThumImage.Height, GraphicsUnit.Pixel);
        }

        internal void SetObj(object fileObj)
        {//设置选中的对象
            // == on object compares references, so only the same instance matches. The loop does
            // not stop at a match: with duplicates, each is selected in turn, SelFileObject fires
            // for each, and the last stays selected.
            foreach (HlistItem item in this.PaneList)
            {
                if (item.FileInforObj == fileObj)
                {
                    if (SelectItem != null)
                    {//如果上一个选中的项发生了变化
                        SelectItem.IsSelected = false;
                    }
                    item.IsSelected = true;
                    SelectItem = item;


                    if (this.SelFileObject != null)
                    {
                        SelFileObject(SelectItem.FileInforObj);
                    }
                    this.ShowSelectedItem(SelectItem);
                }
            }



        }


        /// <summary>
        /// 获取选中的文件对象
        /// </summary>
        /// <returns></returns>
        internal object GetFileInforObj()
        {
            // The result does not depend on the loop variable: it is SelectItem's object when
            // PaneList is not empty and SelectItem is still selected, and null otherwise, unlike
            // SelectFileInforObj, which checks neither.
            foreach (HlistItem item in this.PaneList)
            {
                if (SelectItem != null && SelectItem.IsSelected)
                {
                    return SelectItem.FileInforObj;
                }
            }
            return null;
        }


        /// <summary>
        /// 外部设置图片
        /// </summary>
        /// <param name="tempfile"></param>
        internal void SetSelectItemImage(Bitmap tempfile)
        {
            if (SelectItem != null)
            {
                SelectItem.ThumImage = tempfile;
                // Invalidate makes pane_Paint redraw with the new bitmap.
                SelectItem.Invalidate();
            }
        }

        /// <summary>
        /// 外部设置图片
        /// </summary>
        /// <param name="tempfile"></param>
        internal void SetSelectItemTranImage(Bitmap tempfile)
        {
            if (SelectItem != null)
            {
                // Shown stretched over EffectImageRect because AddItem set StretchImage on this
                // box.
                SelectItem.tempPicBox.Image = tempfile;
            }
        }


        /// <summary>
        /// 选择的文件对象
        /// </summary>
        /// <returns></returns>
        public object SelectFileInforObj()
        {
            if (SelectItem != null)
            {
                return SelectItem.FileInforObj;
            }
            return null;
        }

        private void HListView_Scroll(object sender, ScrollEventArgs e)
        {
            // Repaints the whole strip, panes included, after each scroll.
            this.Refresh();
        }


        /// <summary>
        /// 清除背景内存里面的图
        /// </summary>
        public void ClearAll()
        {
            foreach (HlistItem item in this.PaneList)
            {
                // Releases each pane together with its PictureBox child.
                item.Dispose();//释放当前的资源
            }
            this.PaneList.Clear();
            // Clearing SelectItem stops later selections from deselecting a disposed pane;
            // LeftCount, RightCount and ObjList are left as they were.
            SelectItem = null;
        }





    }
}
