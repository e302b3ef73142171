/*
 * Shows a horizontal strip of MusicItem tiles that can be selected, deleted and scrolled. AddItem
 * places each tile after the previous one with a PaddingAll gap and routes its mouse, paint and
 * delete events back to this control. GetInfo lets the host fill each new tile in. Plain clicks
 * select a single tile, Ctrl-clicks tracked through KeyDown and KeyUp add to SelItemList, and
 * Delete removes the selection and closes the gaps. Scrolling shifts every tile's Left together
 * under a timer, and SetLeftRightBtn raises ShowMoveBtn after layout changes so the host knows
 * which move buttons to show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.MusicView
{
    public class MusicView : UserControl
    {
        #region 组件

        /// <summary>
        /// Holds MoveTime, so disposing the container also releases the timer.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 移动定时器
        /// </summary>
        private Timer MoveTime;

        /// <summary>
        /// The container, and the timer with it, is released only on explicit disposal; the base
        /// class then releases the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The key handlers wired here drive Ctrl multi-select and Delete. Key events reach the
        /// control only while it has focus, which is why a tile mouse-down calls Focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.MoveTime = new Timer(this.components);
            this.SuspendLayout();
            // 
            // MoveTime
            // 
            this.MoveTime.Tick += new EventHandler(this.Time_Tick);
            // 
            // MusicView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "MusicView";
            this.Size = new Size(180, 99);
            this.KeyDown += new KeyEventHandler(this.MusicView_KeyDown);
            this.KeyUp += new KeyEventHandler(this.MusicView_KeyUp);
            this.ResumeLayout(false);
        }

        #endregion

        #region 字段和属性

        //标题所占面积
        private Rectangle titleRect = new Rectangle();
        /// <summary>
        /// Area inside each tile for the caption: its Location is where the text is drawn, and its
        /// Width limits the text before it is cut down with "...".
        /// </summary>
        public Rectangle TitleRect
        {
            get { return titleRect; }
            set { titleRect = value; }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        private string filePath;
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        //item大小
        private Size itemSize = new Size();
        /// <summary>
        /// Applied to a tile only when AddItem creates it, so changing it later leaves existing
        /// tiles at their old size.
        /// </summary>
        public Size ItemSize
        {
            get { return itemSize; }
            set { itemSize = value; }
        }

        private int paddingAll;
        /// <summary>
        /// Sets both the gap between neighbouring tiles and the left margin of the unscrolled
        /// strip. The scroll checks treat a first tile whose Left is below this value as scrolled.
        /// </summary>
        public int PaddingAll
        {
            get { return paddingAll; }
            set { paddingAll = value; }
        }

        private ControlImage itembackImage;
        /// <summary>
        /// Selected is painted for selected or setting-hovered tiles and Default for the rest.
        /// Either image may be null, and its drawing is then skipped.
        /// </summary>
        public ControlImage ItemBackImage
        {
            get { return itembackImage; }
            set { itembackImage = value; }
        }

        /// <summary>
        /// Icon图片
        /// </summary>
        public Bitmap IconImage { get; set; }

        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        private bool isMouseDown;
        /// <summary>
        /// Setting the value repaints the control.
        /// </summary>
        public bool IsMouseDown
        {
            get { return isMouseDown; }
            set { isMouseDown = value; this.Invalidate(); }
        }

        /// <summary>
        /// 保存所有Item
        /// </summary>
        public List<MusicItem> ItemList = new List<MusicItem>();

        /// <summary>
        /// 保存选中项
        /// </summary>
        public List<MusicItem> SelItemList = new List<MusicItem>();

        #endregion

        #region 自定义方法
        /// <summary>
        /// Pixels moved per timer tick. Time_Tick adds 1 after each tick, so a held scroll speeds
        /// up. StopMove sets it to 0, so only scrolls before the first stop begin at 5.
        /// </summary>
        int inc = 5;

        public MusicView()
        {
            InitializeComponent();
          
        }

        /// <summary>
        /// 添加Item
        /// </summary>
        /// <param name="fileinforobj"></param>
        public void AddItem(Object fileinforobj)
        {
            //新建一个Item
            MusicItem fileItem = new MusicItem();

            // The caller's object stays on the tile and is passed back through DelItem when the
            // tile is removed.
            fileItem.FileInforObj = fileinforobj;

            //设置Item的大小为固定的大小
            fileItem.Size = ItemSize;

            //item距离顶部为2
            fileItem.Top = 2;
            // The new tile goes right after the last tile's current Right, including any scroll
            // offset. Example: with paddingAll 4 and ItemSize width 80, the first three tiles get
            // Left 4, 88 and 172.
            if (ItemList.Count > 0)
            {
                fileItem.Left = ItemList[ItemList.Count - 1].Right + paddingAll;
            }
            else
            {
                fileItem.Left = paddingAll;
            }
            // Mouse, paint and delete events of every tile are handled by this control, which owns
            // the selection and the drawing.
            fileItem.MouseDown += new MouseEventHandler(TempItem_MouseDown);
            fileItem.MouseUp += new MouseEventHandler(TempItem_MouseUp);
            fileItem.Paint += new PaintEventHandler(TempItem_Paint);
            fileItem.DelItem += new MusicItem.DelItemDel(fileItem_DelItem);
            fileItem.Parent = this;

            // Hands the new tile and its object to the host so it can fill the tile in before it
            // is listed.
            if (GetInfo != null)
            {
                GetInfo(fileItem, fileinforobj);
            }

            //把Item添加到List中
            ItemList.Add(fileItem);

            // The new tile becomes the only selection, and the move buttons are rechecked because
            // the strip may now overflow.
            ClearSelList(fileItem);
            SetLeftRightBtn();
        }

        /// <summary>
        /// Completes a deferred reselection. IsSelItem stays true after MouseDown only when an
        /// already selected tile was clicked without Ctrl while two or more tiles were selected; on
        /// release that tile becomes the sole selection.
        /// </summary>
        void TempItem_MouseUp(object sender, MouseEventArgs e)
        {
            MusicItem TempItem = (MusicItem)sender;
            if (IsSelItem)
            {
                ClearSelList(TempItem);
                IsSelItem = false;
            }
        }

        /// <summary>
        /// 删除Item
        /// </summary>
        /// <param name="sender"></param>
        void fileItem_DelItem(object sender)
        {
            // Each later tile takes the bounds of the tile before it, so the gap closes without
            // recomputing positions. Example: removing index 1 of 3 moves tile 2 into tile 1's old
            // rectangle.
            MusicItem fileItem = (MusicItem)sender;

            //获取被删除的索引
            int Index = ItemList.IndexOf(fileItem);

            //记录需要删除的项目的坐标
            Rectangle r = fileItem.Bounds;

            //将后一项的坐标依次的往前边移动
            for (int i = Index + 1; i < ItemList.Count; i++)
            {
                Rectangle temp = ItemList[i].Bounds;
                ItemList[i].Bounds = r;
                r = temp;
            }
            // The host is told about the removal while the tile is still listed and not yet
            // disposed.
            if (DelItem != null)
            {
                DelItem(fileItem.FileInforObj);
            }
            //从集合中移除
            ItemList.Remove(fileItem);
            // The tile also leaves the selection, so later ClearSelList calls never reach a
            // disposed tile.
            SelItemList.Remove(fileItem);
            //释放它
            fileItem.Dispose();
            SetLeftRightBtn();
        }

        /// <summary>
        /// Item被按下时候的事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TempItem_MouseDown(object sender, MouseEventArgs e)
        {
            MusicItem TempItem = (MusicItem)sender;
            // Scrolls so the clicked tile is fully visible. Example: Right 200 with Width 180
            // shifts every tile 20 px left; a Left below paddingAll shifts every tile right by the
            // shortfall.
            if (TempItem.Right > this.Width)
            {
                int MinusChangeX = TempItem.Right - this.Width;
                foreach (MusicItem TempItemloop in ItemList)
                {
                    TempItemloop.Left -= MinusChangeX;
                }
            }

            if (TempItem.Left < paddingAll)
            {
                int PluChangeX = paddingAll - TempItem.Left;
                foreach (MusicItem TempItemloop in ItemList)
                {
                    TempItemloop.Left = TempItemloop.Left + PluChangeX;

                }
            }
           
            // Without Ctrl, a click on a tile outside the selection, or with at most one tile
            // selected, makes it the only selection at once. Clicking inside a larger selection
            // waits for MouseUp so a multi-selection is not lost on press.
            if (!IsContDown)
            {
                if (SelItemList.Contains(TempItem))
                {
                    IsSelItem = true;
                }
                if (SelItemList.Count <= 1 || !SelItemList.Contains(TempItem))
                {
                    ClearSelList(TempItem);
                    IsSelItem = false;
                }
            }
            //按住Ctrl点击的时候，设置成选中的状态
            else
            {
                // With Ctrl held, the tile is added without clearing others, and a repeated
                // Ctrl-click leaves it selected.
                TempItem.IsSelected = true;
                //加入选中List
                if (!SelItemList.Contains(TempItem))
                {
                    SelItemList.Add(TempItem);
                }
            }

            //设置焦点
            this.Focus();

           
            // The shifts above may have scrolled the strip, so the move buttons are refreshed.
            SetLeftRightBtn();

        }

        /// <summary>
        /// 清空选中固件表。并设置要加入表中的固件为选中状态
        /// </summary>
        /// <param name="TempItem"></param>
        private void ClearSelList(MusicItem TempItem)
        {
            //清空选中列表
            if (SelItemList.Count > 0)
            {
                // Deselects every current tile before the list is emptied, so no tile keeps a
                // stale highlight.
                foreach (MusicItem TempItemloop in SelItemList)
                {
                    TempItemloop.IsSelected = false;
                }

            }
            SelItemList.Clear();

            TempItem.IsSelected = true;

            //加入选中List
            SelItemList.Add(TempItem);
        }

        /// <summary>
        /// 把item背景绘制为图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TempItem_Paint(object sender, PaintEventArgs e)
        {
            MusicItem TempItem = (MusicItem)sender;

            Graphics g = e.Graphics;

            if (ItemBackImage != null)
            {
                // A tile counts as highlighted when it is selected or its setting button is
                // hovered.
                if (TempItem.IsSelected || TempItem.IsSettingButtonMouseOn)
                {
                    if (ItemBackImage.Selected!=null)
                    {
                        g.DrawImage(ItemBackImage.Selected,new Rectangle(0,0,TempItem.Width,TempItem.Height),0,0,ItemBackImage.Selected.Width,ItemBackImage.Selected.Height,GraphicsUnit.Pixel);
                    }
                    
                }
                else
                {
                    if (ItemBackImage.Default!=null)
                    {
                        g.DrawImage(ItemBackImage.Default, new Rectangle(0, 0, TempItem.Width, TempItem.Height), 0, 0, ItemBackImage.Default.Width, ItemBackImage.Default.Height, GraphicsUnit.Pixel);
                    }
                    
                }



            }


            // While the tile or its setting button is hovered, Setting_IB shows instead of
            // Music_IB. Nothing changes if either button is null.
            if (TempItem.IsControlMouseOn || TempItem.IsSettingButtonMouseOn)
            {
                if (TempItem.Setting_IB != null && TempItem.Music_IB != null)
                {
                    TempItem.Setting_IB.Visible = true;
                    TempItem.Music_IB.Visible = false;
                }
            }
            else
            {
                if (TempItem.Setting_IB != null && TempItem.Music_IB != null)
                {
                    TempItem.Music_IB.Visible = true;
                    TempItem.Setting_IB.Visible = false;
                }
            }

            // The icon is drawn at natural size at a fixed offset of (8,4), the same on every
            // tile.
            if (IconImage != null)
            {
                g.DrawImage(IconImage, new Rectangle(8, 4, IconImage.Width, IconImage.Height), 0, 0, IconImage.Width, IconImage.Height, GraphicsUnit.Pixel);
            }

            // A caption too wide for TitleRect loses trailing characters until the text plus "..."
            // fits or the text is empty, then "..." is appended. Example: "Song" that fits only as
            // "So..." is drawn as "So...".
            if (TempItem.Caption != string.Empty)
            {
                //绘制标题
                Font captionFont = new Font("Microsoft Sans Serif", 8);
                SolidBrush captionBrush = new SolidBrush(Color.Black);

                // The trimming loop measures with its own Graphics from this control, which is
                // disposed once trimming ends.
                Graphics Mearuer_g = this.CreateGraphics();
                String String = TempItem.Caption;
                SizeF fontSizeF = g.MeasureString(String, captionFont);
                String fontDrawString = String;
                if (fontSizeF.Width > TitleRect.Width)
                {
                    while (Mearuer_g.MeasureString((fontDrawString + "..."), captionFont).Width > TitleRect.Width && fontDrawString != "")
                    {
                        fontDrawString = fontDrawString.Remove(fontDrawString.Length - 1);
                    }
                    fontDrawString += "...";
                }
                Mearuer_g.Dispose();


                PointF captionPoint = TitleRect.Location;
                e.Graphics.DrawString(fontDrawString, captionFont, captionBrush, captionPoint);
                captionFont.Dispose();
                captionBrush.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// 获取标题需要显示的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="FileInforObj"></param>
        public delegate void GetInfoDel(object sender, object FileInforObj);
        /// <summary>
        /// Raised by AddItem with the new tile and the caller's object.
        /// </summary>
        public event GetInfoDel GetInfo;

        /// <summary>
        /// 删除选中的事件
        /// </summary>
        /// <param name="FileInforObj"></param>
        public delegate void DelItemDel(object FileInforObj);
        /// <summary>
        /// Raised with the tile's object for each tile removed, through its delete event or the
        /// Delete key.
        /// </summary>
        public event DelItemDel DelItem;

        /// <summary>
        /// 显示左右移动按钮
        /// </summary>
        /// <param name="leftBtn"></param>
        /// <param name="rightBtn"></param>
        public delegate void ShowMoveBtnDel(bool leftBtn, bool rightBtn);

        /// <summary>
        /// Receives whether a left and a right move button are needed.
        /// </summary>
        public event ShowMoveBtnDel ShowMoveBtn;


        /// <summary>
        /// 组件控件按下的事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MusicView_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 键盘按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MusicView_KeyDown(object sender, KeyEventArgs e)
        {

            // Reads the live modifier state rather than the event's key, so any key pressed while
            // Ctrl is down sets the flag.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                IsContDown = true;
            }
        }

        /// <summary>
        /// 键盘释放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MusicView_KeyUp(object sender, KeyEventArgs e)
        {
            // A key code of 17 clears IsContDown. The Delete key removes every selected tile.
            if (e.KeyValue == 17)
            {
                IsContDown = false;
            }
            //删除Del键
            if (e.KeyCode == Keys.Delete && SelItemList.Count > 0)
            {
                // Records the positions of the selected tiles before removal. After sorting,
                // IndexList[0] is the lowest position, and the reflow starts there.
                List<int> IndexList = new List<int>();
                int index;
                foreach (MusicItem TempItem in SelItemList)
                {
                    index = ItemList.IndexOf(TempItem);
                    IndexList.Add(index);
                }
                IndexList.Sort();

                // Removal walks SelItemList, not ItemList, so ItemList can shrink during the loop;
                // DelItem is raised after each tile leaves ItemList.
                foreach (MusicItem TempItem in SelItemList)
                {

                    ItemList.Remove(TempItem);
                    if (DelItem != null)
                    {
                        DelItem(TempItem.FileInforObj);
                    }

                    TempItem.Dispose();
                }
                SelItemList.Clear();
                // Tiles before the lowest removed index keep their places. Index 0 lands at
                // paddingAll, and each later tile sits after the previous Right. If that index is
                // now past the end, nothing moves.
                for (int i = IndexList[0]; i < ItemList.Count; i++)
                {
                    if (i == 0)
                    {
                        ItemList[i].Left = i * (paddingAll + ItemList[i].Width) + paddingAll;
                    }
                    else
                    {
                        ItemList[i].Left = ItemList[i - 1].Right + paddingAll;
                    }
                }

                // If the strip was scrolled so far that the last remaining tile now starts left of
                // 0, all tiles shift right by that distance plus paddingAll. Example: Left -50
                // with paddingAll 4 shifts by 54, putting the last tile at 4.
                if (ItemList.Count != 0 && (ItemList[ItemList.Count - 1].Left < 0))
                {
                    int plus = Math.Abs(ItemList[ItemList.Count - 1].Left);
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        ItemList[i].Left += plus + paddingAll;

                    }

                }
                IndexList.Clear();
                SetLeftRightBtn();
            }
        }

        /// <summary>
        /// The left button is needed when the first tile is scrolled before paddingAll, and the
        /// right one when the last Right passes Width. The first two checks can both run; the third
        /// returns early.
        /// </summary>
        public void SetLeftRightBtn()
        {
            //设置向前向后移动
            if (ItemList.Count > 0)
            {
                if (ShowMoveBtn != null)
                {
                    //自动排布
                    if (ItemList[0].Left < paddingAll && ItemList[ItemList.Count - 1].Right < this.Width)
                    {
                        ShowMoveBtn(true, false);
                    }
                    if (ItemList[0].Left < paddingAll && ItemList[ItemList.Count - 1].Right > this.Width)
                    {
                        ShowMoveBtn(true, true);
                    }
                    if (ItemList[0].Left >= paddingAll && ItemList[ItemList.Count - 1].Right > this.Width)
                    {
                        ShowMoveBtn(false, true);
                        return;
                    }
                    // Every tile fits and the strip is not scrolled: no move button is needed.
                    if (ItemList[0].Left >= paddingAll && ItemList[ItemList.Count - 1].Right <= this.Width)
                    {
                        ShowMoveBtn(false, false);
                    }
                }
            }
            else if (ShowMoveBtn != null)
            {
                ShowMoveBtn(false, false);
            }

        }
       
        /// <summary>
        /// Scroll direction, set by LeftMove or RightMove and read by Time_Tick and clickMove.
        /// </summary>
        bool IsLeftMove;
       

        /// <summary>
        /// 按左的移动按钮
        /// </summary>
        public void LeftMove()
        {
            IsLeftMove = true;
            MoveTime.Enabled = true;
        }
        /// <summary>
        /// 停止按钮
        /// </summary>
        public void StopMove()
        {
            // Stops the timer, refreshes the buttons for the final position and resets the step to
            // 0.
            MoveTime.Enabled = false;
            SetLeftRightBtn();
            inc = 0;
        }
        /// <summary>
        /// 按右的移动按钮
        /// </summary>
        public void RightMove()
        {
            IsLeftMove = false;
            MoveTime.Enabled = true;
        }
        /// <summary>
        /// 点击移动方法
        /// </summary>
        public void clickMove(bool IsLeft = true)
        {
            // Steps every tile 10 px in the direction held in IsLeftMove. A left step that carries
            // the first tile past paddingAll snaps all tiles to their unscrolled slots and stops
            // the timer.
            foreach (MusicItem TempItem in ItemList)
            {
                if (IsLeftMove)
                {
                    TempItem.Left = TempItem.Left + 10;
                }
                else
                {
                    TempItem.Left = TempItem.Left - 10;
                }
            }
            if (IsLeftMove)
            {
                if (ItemList[0].Left > paddingAll)
                {
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        ItemList[i].Left = i * (paddingAll + ItemList[i].Width) + paddingAll;
                    }
                    MoveTime.Enabled = false;
                }
            }
        }

        /// <summary>
        /// True from a key press made while Ctrl is held until the key-code-17 release in KeyUp.
        /// </summary>
        bool IsContDown;

        /// <summary>
        /// Marks a pending collapse of a multi-selection to the clicked tile, handled in
        /// TempItem_MouseUp.
        /// </summary>
        bool IsSelItem;
        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Time_Tick(object sender, EventArgs e)
        {
            // If the next left step would push the first tile past paddingAll, tiles snap to
            // i*(paddingAll+width)+paddingAll and the timer stops. Example: with paddingAll 4 and
            // width 80, they snap to 4, 88 and 172.
            if (IsLeftMove)
            {
                if (ItemList[0].Left + inc > paddingAll)
                {
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        ItemList[i].Left = i * (paddingAll + ItemList[i].Width) + paddingAll;
                    }
                    MoveTime.Enabled = false;
                    return;
                }
            }
            // Every tile moves by inc. The stop checks run inside the loop, so disabling the timer
            // still lets this tick finish shifting all tiles.
            foreach (MusicItem TempItem in ItemList)
            {
                //左移
                if (IsLeftMove)
                {
                    TempItem.Left = TempItem.Left + inc;
                    if (ItemList[0].Left > paddingAll)
                    {
                        MoveTime.Enabled = false;
                    }
                }
                else
                {
                    TempItem.Left = TempItem.Left - inc;
                    // A right scroll stops once the last tile's right edge is inside the control.
                    if (ItemList[ItemList.Count - 1].Right < this.Width)
                    {
                        MoveTime.Enabled = false;
                    }
                }
            }
            // Raises the step after each tick that moved the tiles, so a long press scrolls
            // faster.
            inc++;
            
        }
       
    }
}
