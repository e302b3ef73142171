/*
 * Editing window for a list of photo items: the user picks an item in the horizontal strip at the
 * bottom, then crops it, gives it one of eight effects, or chooses a transition, each on its own
 * panel switched by three tab buttons. Per-item state (crop rectangle, effect index, transition
 * name) lives on the shared fileInfo objects in Fun.FileInforList. Each handler reads the strip's
 * selected object, changes it, regenerates its temp thumbnail and repaints the strip. Several
 * handlers end in PrevoewWebSwf, which writes a transition swf and two images into the preview
 * folder and reloads the embedded browser. On load only five items are added; a one-shot timer
 * adds the rest and builds the first preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PhotoSlip.CustContrls;
using PhotoSlip.CustContrls.Crop;
using System.Web;
using PhotoSlip.CustContrls.EffectView;
using PhotoSlip.CustContrls.TranView;
using PhotoSlip.CustContrls.HListView;
using DRM.FaceManager;
using PhotoSlip.Public;
using PhotoSlip.CustContrls.FileListView;
using System.IO;
using System.Drawing.Imaging;

namespace PhotoSlip
{
    /// <summary>
    /// 制作界面
    /// </summary>
    public class FormEdit : FormBase
    {



        /// <summary>  
        /// 必需的设计器变量。  
        /// </summary>  
        private System.ComponentModel.IContainer components = null;
        /// <summary>  
        /// 清理所有正在使用的资源。  
        /// </summary>  
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>  
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器生成的代码
        /// <summary>  
        /// 设计器支持所需的方法 - 不要修改  
        /// 使用代码编辑器修改此方法的内容。  
        /// </summary>  
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.TitleLab = new System.Windows.Forms.Label();
            this.CropPan = new System.Windows.Forms.Panel();
            this.cropEdit1 = new PhotoSlip.CustContrls.Crop.CropEdit();
            this.RightBtn = new PhotoSlip.CustContrls.NewButton();
            this.LeftBtn = new PhotoSlip.CustContrls.NewButton();
            this.ApplyBtn = new PhotoSlip.CustContrls.NewButton();
            this.ResetBtn = new PhotoSlip.CustContrls.NewButton();
            this.EffectPan = new System.Windows.Forms.Panel();
            this.EffectView = new PhotoSlip.CustContrls.EffectView.EffectView();
            this.TranPan = new System.Windows.Forms.Panel();
            this.TranView = new PhotoSlip.CustContrls.TranView.Tranview();
            this.WebBor = new System.Windows.Forms.WebBrowser();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.hListView1 = new PhotoSlip.CustContrls.HListView.HListView();
            this.MinBtn = new PhotoSlip.CustContrls.NewButton();
            this.MoveLeftBtn = new PhotoSlip.CustContrls.NewButton();
            this.MoveRightBtn = new PhotoSlip.CustContrls.NewButton();
            this.CropBtn = new PhotoSlip.CustContrls.NewButton();
            this.EffectBtn = new PhotoSlip.CustContrls.NewButton();
            this.TranBtn = new PhotoSlip.CustContrls.NewButton();
            this.OkBtn = new PhotoSlip.CustContrls.NewButton();
            this.ExitBtn = new PhotoSlip.CustContrls.NewButton();
            this.MoveScroll = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).BeginInit();
            this.pic_main.SuspendLayout();
            this.CropPan.SuspendLayout();
            this.EffectPan.SuspendLayout();
            this.TranPan.SuspendLayout();
            this.SuspendLayout();
            // 
            // pic_main
            // 
            this.pic_main.Size = new System.Drawing.Size(89, 86);
            // 
            // btn_min
            // 
            this.btn_min.Size = new System.Drawing.Size(23, 32);
            this.btn_min.Visible = false;
            // 
            // btn_close
            // 
            this.btn_close.Size = new System.Drawing.Size(41, 20);
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(12, 8);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(29, 12);
            this.TitleLab.TabIndex = 6;
            this.TitleLab.Text = "Edit";
            // 
            // CropPan
            // 
            this.CropPan.BackColor = System.Drawing.Color.Transparent;
            this.CropPan.Controls.Add(this.cropEdit1);
            this.CropPan.Controls.Add(this.RightBtn);
            this.CropPan.Controls.Add(this.LeftBtn);
            this.CropPan.Controls.Add(this.ApplyBtn);
            this.CropPan.Controls.Add(this.ResetBtn);
            this.CropPan.Location = new System.Drawing.Point(112, 77);
            this.CropPan.Name = "CropPan";
            this.CropPan.Size = new System.Drawing.Size(442, 301);
            this.CropPan.TabIndex = 14;
            // 
            // cropEdit1
            // 
            this.cropEdit1.FileInforObj = null;
            this.cropEdit1.Location = new System.Drawing.Point(84, 89);
            this.cropEdit1.Name = "cropEdit1";
            this.cropEdit1.PaddingAll = 4;
            this.cropEdit1.Size = new System.Drawing.Size(323, 196);
            this.cropEdit1.TabIndex = 10;
            this.cropEdit1.Uimage = null;
            this.cropEdit1.OutRect += new PhotoSlip.CustContrls.Crop.CropEdit.OutRectDel(this.cropEdit1_OutRect);
            this.cropEdit1.SetResetApplyBtn += new PhotoSlip.CustContrls.Crop.CropEdit.SetResetApplyBtnDel(this.cropEdit1_SetResetApplyBtn);
            // 
            // RightBtn
            // 
            this.RightBtn.BackColor = System.Drawing.Color.Transparent;
            this.RightBtn.Location = new System.Drawing.Point(99, 62);
            this.RightBtn.Name = "RightBtn";
            this.RightBtn.Size = new System.Drawing.Size(75, 21);
            this.RightBtn.TabIndex = 25;
            // 
            // LeftBtn
            // 
            this.LeftBtn.BackColor = System.Drawing.Color.Transparent;
            this.LeftBtn.Location = new System.Drawing.Point(136, 35);
            this.LeftBtn.Name = "LeftBtn";
            this.LeftBtn.Size = new System.Drawing.Size(75, 21);
            this.LeftBtn.TabIndex = 24;
            // 
            // ApplyBtn
            // 
            this.ApplyBtn.BackColor = System.Drawing.Color.Transparent;
            this.ApplyBtn.Location = new System.Drawing.Point(27, 62);
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.Size = new System.Drawing.Size(75, 21);
            this.ApplyBtn.TabIndex = 23;
            this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
            // 
            // ResetBtn
            // 
            this.ResetBtn.BackColor = System.Drawing.Color.Transparent;
            this.ResetBtn.Location = new System.Drawing.Point(27, 35);
            this.ResetBtn.Name = "ResetBtn";
            this.ResetBtn.Size = new System.Drawing.Size(75, 21);
            this.ResetBtn.TabIndex = 22;
            this.ResetBtn.Click += new System.EventHandler(this.ResetBtn_Click);
            // 
            // EffectPan
            // 
            this.EffectPan.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.EffectPan.Controls.Add(this.EffectView);
            this.EffectPan.Location = new System.Drawing.Point(621, 11);
            this.EffectPan.Name = "EffectPan";
            this.EffectPan.Size = new System.Drawing.Size(366, 189);
            this.EffectPan.TabIndex = 15;
            this.EffectPan.Visible = false;
            // 
            // EffectView
            // 
            this.EffectView.BackColor = System.Drawing.Color.White;
            this.EffectView.EffShowRect = new System.Drawing.Rectangle(2, 2, 46, 35);
            this.EffectView.FileInforObj = null;
            this.EffectView.HNum = 4;
            this.EffectView.ItemBackImage = null;
            this.EffectView.ItemSize = new System.Drawing.Size(50, 55);
            this.EffectView.Location = new System.Drawing.Point(58, 19);
            this.EffectView.MaxItem = 8;
            this.EffectView.Name = "EffectView";
            this.EffectView.PaddingAll = 5;
            this.EffectView.SelBackImage = null;
            this.EffectView.Size = new System.Drawing.Size(227, 126);
            this.EffectView.TabIndex = 0;
            this.EffectView.TitleRect = new System.Drawing.Rectangle(0, 39, 50, 14);
            this.EffectView.ChangItem += new PhotoSlip.CustContrls.EffectView.EffectView.ChangItemDel(this.EffectView_ChangItem);
            // 
            // TranPan
            // 
            this.TranPan.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.TranPan.Controls.Add(this.TranView);
            this.TranPan.Controls.Add(this.WebBor);
            this.TranPan.Location = new System.Drawing.Point(592, 227);
            this.TranPan.Name = "TranPan";
            this.TranPan.Size = new System.Drawing.Size(366, 259);
            this.TranPan.TabIndex = 16;
            this.TranPan.Visible = false;
            // 
            // TranView
            // 
            this.TranView.AutoScroll = true;
            this.TranView.BackColor = System.Drawing.Color.Red;
            this.TranView.HNum = 2;
            this.TranView.ImageRect = new System.Drawing.Rectangle(4, 4, 48, 36);
            this.TranView.ItemSize = new System.Drawing.Size(56, 44);
            this.TranView.Location = new System.Drawing.Point(211, 26);
            this.TranView.Name = "TranView";
            this.TranView.PaddingAll = 6;
            this.TranView.SeleBackImage = null;
            this.TranView.Size = new System.Drawing.Size(131, 146);
            this.TranView.TabIndex = 1;
            this.TranView.ChooseItem += new PhotoSlip.CustContrls.TranView.Tranview.ChooseItemDel(this.TranView_ChooseItem);
            // 
            // WebBor
            // 
            this.WebBor.Location = new System.Drawing.Point(32, 39);
            this.WebBor.MinimumSize = new System.Drawing.Size(20, 18);
            this.WebBor.Name = "WebBor";
            this.WebBor.Size = new System.Drawing.Size(173, 158);
            this.WebBor.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // hListView1
            // 
            this.hListView1.AutoScroll = true;
            this.hListView1.BackColor = System.Drawing.Color.Transparent;
            this.hListView1.EffectImageRect = new System.Drawing.Rectangle(99, 24, 53, 40);
            this.hListView1.ImageRect = new System.Drawing.Rectangle(3, 3, 89, 81);
            this.hListView1.ItemSize = new System.Drawing.Size(153, 87);
            this.hListView1.Location = new System.Drawing.Point(37, 396);
            this.hListView1.Name = "hListView1";
            this.hListView1.ObjFileInfor = null;
            this.hListView1.PaddingAll = 2;
            this.hListView1.PictureImage = null;
            this.hListView1.Size = new System.Drawing.Size(869, 100);
            this.hListView1.TabIndex = 17;
            this.hListView1.ThumbailImage = null;
            this.hListView1.ThumbailItemSize = new System.Drawing.Size(0, 0);
            this.hListView1.SelFileObject += new PhotoSlip.CustContrls.HListView.HListView.SelFileObjectDel(this.hListView1_SelFileObject);
            this.hListView1.SelFileObjTran += new PhotoSlip.CustContrls.HListView.HListView.SelFileObjTranDel(this.hListView1_SelFileObjTran);
            this.hListView1.GetTranThumImage += new PhotoSlip.CustContrls.HListView.HListView.GetTranThumImageDel(this.hListView1_GetTranThumImage);
            this.hListView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hListView1_Scroll);
            // 
            // MinBtn
            // 
            this.MinBtn.BackColor = System.Drawing.Color.Red;
            this.MinBtn.Location = new System.Drawing.Point(444, 11);
            this.MinBtn.Name = "MinBtn";
            this.MinBtn.Size = new System.Drawing.Size(75, 21);
            this.MinBtn.TabIndex = 8;
            this.MinBtn.Click += new System.EventHandler(this.MinBtn_Click);
            // 
            // MoveLeftBtn
            // 
            this.MoveLeftBtn.BackColor = System.Drawing.Color.Transparent;
            this.MoveLeftBtn.Location = new System.Drawing.Point(14, 382);
            this.MoveLeftBtn.Name = "MoveLeftBtn";
            this.MoveLeftBtn.Size = new System.Drawing.Size(17, 104);
            this.MoveLeftBtn.TabIndex = 23;
            this.MoveLeftBtn.Click += new System.EventHandler(this.MoveLeftBtn_Click);
            this.MoveLeftBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveLeftBtn_MouseDown);
            this.MoveLeftBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveRightBtn_MouseUp);
            // 
            // MoveRightBtn
            // 
            this.MoveRightBtn.BackColor = System.Drawing.Color.Transparent;
            this.MoveRightBtn.Location = new System.Drawing.Point(924, 396);
            this.MoveRightBtn.Name = "MoveRightBtn";
            this.MoveRightBtn.Size = new System.Drawing.Size(17, 104);
            this.MoveRightBtn.TabIndex = 24;
            this.MoveRightBtn.Click += new System.EventHandler(this.MoveRightBtn_Click);
            this.MoveRightBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveRightBtn_MouseDown);
            this.MoveRightBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveRightBtn_MouseUp);
            // 
            // CropBtn
            // 
            this.CropBtn.BackColor = System.Drawing.Color.Transparent;
            this.CropBtn.Location = new System.Drawing.Point(171, 30);
            this.CropBtn.Name = "CropBtn";
            this.CropBtn.Size = new System.Drawing.Size(75, 21);
            this.CropBtn.TabIndex = 25;
            this.CropBtn.Click += new System.EventHandler(this.CropBtn_Click);
            // 
            // EffectBtn
            // 
            this.EffectBtn.BackColor = System.Drawing.Color.Transparent;
            this.EffectBtn.Location = new System.Drawing.Point(211, 30);
            this.EffectBtn.Name = "EffectBtn";
            this.EffectBtn.Size = new System.Drawing.Size(75, 21);
            this.EffectBtn.TabIndex = 26;
            this.EffectBtn.Click += new System.EventHandler(this.EffectBtn_Click);
            // 
            // TranBtn
            // 
            this.TranBtn.BackColor = System.Drawing.Color.Transparent;
            this.TranBtn.Location = new System.Drawing.Point(292, 30);
            this.TranBtn.Name = "TranBtn";
            this.TranBtn.Size = new System.Drawing.Size(75, 21);
            this.TranBtn.TabIndex = 27;
            this.TranBtn.Click += new System.EventHandler(this.TranBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.BackColor = System.Drawing.Color.Transparent;
            this.OkBtn.Location = new System.Drawing.Point(14, 396);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 21);
            this.OkBtn.TabIndex = 28;
            this.OkBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.Location = new System.Drawing.Point(525, 12);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(75, 21);
            this.ExitBtn.TabIndex = 29;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // MoveScroll
            // 
            this.MoveScroll.Tick += new System.EventHandler(this.MoveScroll_Tick);
            // 
            // FormEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 498);
            this.Controls.Add(this.TranPan);
            this.Controls.Add(this.TranBtn);
            this.Controls.Add(this.EffectBtn);
            this.Controls.Add(this.CropBtn);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.MoveRightBtn);
            this.Controls.Add(this.MoveLeftBtn);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.hListView1);
            this.Controls.Add(this.EffectPan);
            this.Controls.Add(this.CropPan);
            this.Controls.Add(this.MinBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEdit_FormClosing);
            this.Load += new System.EventHandler(this.FormEdit_Load);
            this.Controls.SetChildIndex(this.pic_main, 0);
            this.Controls.SetChildIndex(this.MinBtn, 0);
            this.Controls.SetChildIndex(this.CropPan, 0);
            this.Controls.SetChildIndex(this.EffectPan, 0);
            this.Controls.SetChildIndex(this.hListView1, 0);
            this.Controls.SetChildIndex(this.TitleLab, 0);
            this.Controls.SetChildIndex(this.MoveLeftBtn, 0);
            this.Controls.SetChildIndex(this.MoveRightBtn, 0);
            this.Controls.SetChildIndex(this.OkBtn, 0);
            this.Controls.SetChildIndex(this.ExitBtn, 0);
            this.Controls.SetChildIndex(this.CropBtn, 0);
            this.Controls.SetChildIndex(this.EffectBtn, 0);
            this.Controls.SetChildIndex(this.TranBtn, 0);
            this.Controls.SetChildIndex(this.TranPan, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).EndInit();
            this.pic_main.ResumeLayout(false);
            this.CropPan.ResumeLayout(false);
            this.EffectPan.ResumeLayout(false);
            this.TranPan.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private NewButton MinBtn;
        private Timer StartTimer;
        private Label TitleLab;
        private Panel CropPan;
        private CropEdit cropEdit1;
        private Panel EffectPan;
        private Panel TranPan;
        private HListView hListView1;
        private EffectView EffectView;
        private WebBrowser WebBor;
        private Tranview TranView;
        private Timer timer1;
        public NewButton MoveLeftBtn;
        public NewButton MoveRightBtn;
        private NewButton ResetBtn;
        private NewButton ApplyBtn;
        private NewButton LeftBtn;
        private NewButton RightBtn;
        private NewButton CropBtn;
        private NewButton EffectBtn;
        private NewButton TranBtn;
        private NewButton OkBtn;
        private NewButton ExitBtn;
        /// <summary>
        /// Interval is never set, so the WinForms default of 100 ms applies; each tick moves the
        /// strip 10 pixels while a move button is held down.
        /// </summary>
        private Timer MoveScroll;

        /// <summary>
        /// Position in this array is the effect index: EffItemList entry i is rendered with effect
        /// i and gets name i, so the list must not hold more than these eight entries.
        /// </summary>
        string[] EffectNameArr = new string[] { "Normal", "GrayFilm", "Sharpen", "Rand", "Linear", "Gamma", "Box", "ColorMask" };//特效

        /// <summary>
        /// Button and panel pairs are registered in this order, so index 0 is crop, 1 is effect and
        /// 2 is transition; other handlers test and set SelectIndex against these numbers.
        /// </summary>
        private TabBtnObject abBtnObject;//选项卡
        List<FileItem> listItem;//文件列表
        /// <summary>
        /// Items are identified by object reference: IndexOf and == comparisons against
        /// Fun.FileInforList find the opened and selected items.
        /// </summary>
        FileItem curItem;

        public FormEdit(Object fileObj, List<FileItem> Items)
        {
            // Controls must exist before skinning and re-parenting touch them, so
            // InitializeComponent runs first.
            InitializeComponent();
            FaceOption.LoadFaceForControl(this);
            SetControlParent();

            // The item the form was opened on; Load and the first timer tick look it up in
            // Fun.FileInforList, not in the Items argument.
            ObjFileInfor = fileObj;
            listItem = Items;
            abBtnObject = new TabBtnObject();
            abBtnObject.Haspan = true;
            abBtnObject.AddItem(CropBtn, CropPan);
            abBtnObject.AddItem(EffectBtn, EffectPan);
            abBtnObject.AddItem(TranBtn, TranPan);
            // Crop is the tab shown at start, which matches CropPan being the only panel the
            // designer leaves visible.
            abBtnObject.SelectIndex = 0;
        }
        /// <summary>
        /// 设置父窗体
        /// </summary>
        private void SetControlParent()
        {
            // A Transparent back colour only shows the parent control, so labels, buttons and
            // panels are moved onto pic_main to draw over its image instead of the plain form.
            TitleLab.Parent = this.pic_main;
            ExitBtn.Parent = this.pic_main;
            MinBtn.Parent = this.pic_main;
            MinBtn.Visible = false;

            CropPan.Parent = this.pic_main;
            EffectPan.Parent = this.pic_main;
            TranPan.Parent = this.pic_main;

            OkBtn.Parent = this.pic_main;
            CropBtn.Parent = this.pic_main;
            EffectBtn.Parent = this.pic_main;
            TranBtn.Parent = this.pic_main;

            hListView1.Parent = this.pic_main;


            //裁切相关
            cropEdit1.Parent = this.CropPan;
            // The crop tools are re-parented to their own panel, so showing or hiding CropPan
            // shows or hides all of them together.
            ApplyBtn.Parent = this.CropPan;
            ResetBtn.Parent = this.CropPan;
            LeftBtn.Parent = this.CropPan;
            RightBtn.Parent = this.CropPan;

            //特效相关
            EffectView.Parent = EffectPan;
            //过渡
            TranView.Parent = TranPan;
            WebBor.Parent = TranPan;
        }
        #region 界面初始化数据
        /// <summary>
        /// 过渡列表添加项
        /// </summary>
        private void InitTranView()
        {
            Bitmap img;
            //加载过渡效果缩略图
            foreach (KeyValuePair<string, string> item in Fun.TranDictList)
            {
                // One thumbnail per entry of Fun.TranDictList: the key becomes the item name and
                // the value is the image file path; the bitmap is handed to TranView and not
                // disposed here.
                img = new Bitmap(item.Value);
                TranView.AddItem(item.Key, img);
            }
        }
        #endregion

        #region 界面事件
        private void MinBtn_Click(object sender, EventArgs e)
        {
            // The form is made invisible before it minimises; DefWndProc and StartTimer bring
            // Opacity back up later.
            this.Opacity = 0;
            this.WindowState = FormWindowState.Minimized;
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // OkBtn is wired to this handler too, so both buttons close the form with
            // DialogResult.OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// 加载界面的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormEdit_Load(object sender, EventArgs e)
        {
            InitTranView();
            // IndexOf returns -1 when the object is not in the list, which falls into the first
            // branch.
            int curNum = Fun.FileInforList.IndexOf((fileInfo)ObjFileInfor);
            // Opened item among the first five: items 0..4 are added (fewer if the list is
            // shorter). Otherwise the five ending at the opened item are added. Example with 12
            // items opened at index 7: items 3..7 are shown now, LeftCount 3 covers 0..2 and
            // RightCount 4 covers 8..11.
            if (curNum < 5)
            {
                bool flgSelect = false;
                for (int i = 0; i < 5; i++)
                {
                    if (i <= Fun.FileInforList.Count - 1)
                    {
                        try
                        {
                            // Near the start the thumbnail is read from the item's temp file; the
                            // bitmap is disposed as soon as AddItem returns.
                            Bitmap img = new Bitmap(Fun.FileInforList[i].TempThumBmpPath);
                            hListView1.AddItem(Fun.FileInforList[i], img, i);
                            img.Dispose();
                            if (Fun.FileInforList[i] == ObjFileInfor)
                            {
                                flgSelect = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing thumbnail only shows the exception text; the loop goes on
                            // with the next index.
                            MessageBox.Show(ex.ToString());
                        }
                    }
                }
                // The strip is only told to select the opened item if that item was among the ones
                // just added.
                if (flgSelect)
                {
                    hListView1.SetObj(ObjFileInfor);
                }
                LeftCount = 0;
                // With fewer than five items this is negative, and timer1_Tick then adds nothing
                // on the right.
                RightCount = Fun.FileInforList.Count - 5;
            }
            else
            {
                bool flgSelect = false;
                // Starts at curNum - 4, which is at least 1 here because curNum is at least 5, so
                // the index never goes below zero.
                for (int i = curNum - 4; i < (curNum + 1); i++)
                {
                    if (i <= Fun.FileInforList.Count - 1)
                    {
                        Bitmap img;
                        // In this branch the strip image comes from GetImage with the item's
                        // current effect rather than from the temp thumbnail file.
                        img = Fun.FileInforList[i].GetImage(false, true, Fun.FileInforList[i].PicEffect);
                        hListView1.AddItem(Fun.FileInforList[i], img, i);
                        img.Dispose();
                        if (Fun.FileInforList[i] == ObjFileInfor)
                        {
                            flgSelect = true;
                        }
                    }
                }
                if (flgSelect)
                {
                    hListView1.SetObj(ObjFileInfor);
                }
                LeftCount = curNum - 4;
                RightCount = Fun.FileInforList.Count - (curNum + 1);
            }
            // Loading the remaining items and the first browser preview is deferred to timer1,
            // which fires once 500 ms later.
            timer1.Enabled = true;
            EffectView.AddItems();

            WebBor.AllowWebBrowserDrop = false;
            WebBor.ScriptErrorsSuppressed = true;
            // Initial arrow state: both disabled when the strip does not scroll; otherwise right
            // is enabled and left only if already scrolled.
            if (hListView1.HorizontalScroll.Visible)
            {
                MoveRightBtn.Enabled = true;
                if (hListView1.HorizontalScroll.Value > 0)
                {
                    MoveLeftBtn.Enabled = true;
                }
                else
                {
                    MoveLeftBtn.Enabled = false;
                }
            }
            else
            {
                MoveRightBtn.Enabled = false;
                MoveLeftBtn.Enabled = false;
            }
        }
        #endregion
        #region 事件
        //选择文件
        void hListView1_SelFileObject(object FileInforObj)
        {
            // The crop editor gets the item's image with its effect applied and is given back the
            // crop rectangle stored on the item.
            fileInfo _fileinforObj = (fileInfo)FileInforObj;
            cropEdit1.FileInforObj = _fileinforObj;
            Bitmap img;
            img = _fileinforObj.GetImage(false, false, _fileinforObj.PicEffect);
            cropEdit1.Uimage = img;
            cropEdit1.ChaneYRect(_fileinforObj.PicSelRect);
            // Effect thumbnails are only rebuilt while the effect tab is selected; EffectBtn_Click
            // rebuilds them when that tab is opened later.
            if (abBtnObject.SelectIndex == 1)
            {
                EffectView.SetSelectItem(_fileinforObj, _fileinforObj.PicEffect);
                // The temp file is regenerated at the effect cell's size before the eight previews
                // are drawn from it.
                _fileinforObj.SetTempBmpFile(EffectView.EffShowRect.Size);
                for (int i = 0; i < EffectView.EffItemList.Count; i++)
                {
                    EffectView.EffItemList[i].ThumImage = _fileinforObj.GetImage(true, false, i);

                    EffectView.EffItemList[i].EffectName = EffectNameArr[i];
                }
            }
            TranView.SelectItem(_fileinforObj.Transition);
        }
        //裁切完成，对裁切后图片进行缩略图处理
        void cropEdit1_OutRect(object FileInforObj, Rectangle outRect)
        {
            fileInfo _fileinforObj = (fileInfo)FileInforObj;
            // The new crop rectangle is stored first so that the temp thumbnail and effect
            // previews built next reflect the crop.
            _fileinforObj.PicSelRect = outRect;
            _fileinforObj.SetTempBmpFile(EffectView.EffShowRect.Size);
            for (int i = 0; i < EffectView.EffItemList.Count; i++)
            {
                EffectView.EffItemList[i].ThumImage = _fileinforObj.GetImage(true, false, i);
                EffectView.EffItemList[i].EffectName = EffectNameArr[i];
            }
            // The temp file must already be written by SetTempBmpFile; disposing right after use
            // releases the file lock a GDI+ bitmap keeps on its source file, so it can be
            // rewritten next time.
            Bitmap img = new Bitmap(_fileinforObj.TempThumBmpPath);
            hListView1.SetSelectItemImage(img);
            img.Dispose();
        }
        //裁切
        private void CropBtn_Click(object sender, EventArgs e)
        {
            CropPan.Visible = true;
            EffectPan.Visible = false;
            TranPan.Visible = false;

            CropBtn.Selected = true;
            TranBtn.Selected = false;
            EffectBtn.Selected = false;

            // Selected tab text is white; the other two tabs get the grey used in all three tab
            // handlers.
            CropBtn.ForeColor = ColorTranslator.FromHtml("#ffffff");
            TranBtn.ForeColor = ColorTranslator.FromHtml("#727a86");
            EffectBtn.ForeColor = ColorTranslator.FromHtml("#727a86");
        }

        private void ResetBtn_Click(object sender, EventArgs e)
        {
            cropEdit1.Reset();
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            cropEdit1.Apply();
            // After the crop is applied, the preview is rebuilt for whichever item the strip has
            // selected.
            PrevoewWebSwf((fileInfo)hListView1.SelectFileInforObj());
        }

        private void cropEdit1_SetResetApplyBtn(bool Reset, bool Applay)
        {
            // The crop editor reports which of the two buttons should be usable, and this handler
            // just mirrors that.
            ResetBtn.Enabled = Reset;
            ApplyBtn.Enabled = Applay;
        }

        private void EffectBtn_Click(object sender, EventArgs e)
        {
            fileInfo fileinfor = (fileInfo)hListView1.SelectFileInforObj();
            // The selected item's effect is highlighted and all eight effect previews are redrawn
            // before the panel is shown.
            EffectView.SetSelectItem(fileinfor, fileinfor.PicEffect);
            fileinfor.SetTempBmpFile(EffectView.EffShowRect.Size);
            for (int i = 0; i < EffectView.EffItemList.Count; i++)
            {
                EffectView.EffItemList[i].ThumImage = fileinfor.GetImage(true, false, i);

                EffectView.EffItemList[i].EffectName = EffectNameArr[i];
            }
            EffectPan.Visible = true;
            CropPan.Visible = false;
            TranPan.Visible = false;
            EffectBtn.Selected = true;
            EffectBtn.ForeColor = ColorTranslator.FromHtml("#ffffff");

            CropBtn.Selected = false;
            CropBtn.ForeColor = ColorTranslator.FromHtml("#727a86");

            TranBtn.Selected = false;
            TranBtn.ForeColor = ColorTranslator.FromHtml("#727a86");
        }

        private void TranBtn_Click(object sender, EventArgs e)
        {
            fileInfo fileinfor = (fileInfo)hListView1.SelectFileInforObj();
            // Each time the transition tab opens, its list is scrolled back to the top.
            TranView.VerticalScroll.Value = 0;
            TranPan.Visible = true;
            CropPan.Visible = false;
            EffectPan.Visible = false;

            TranBtn.Selected = true;
            TranBtn.ForeColor = ColorTranslator.FromHtml("#ffffff");

            CropBtn.Selected = false;
            CropBtn.ForeColor = ColorTranslator.FromHtml("#727a86");

            EffectBtn.Selected = false;
            EffectBtn.ForeColor = ColorTranslator.FromHtml("#727a86");
        }

        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button acts: capture is released and the fixed system message is sent
            // to this form's handle through UConut.
            if (e.Button == MouseButtons.Left)
            {
                UConut.ReleaseCapture();
                UConut.SendMessage(Handle, 0x0112, 0xF012, 0);
            }
        }
        void EffectView_ChangItem(object fileinforobj, int index)
        {
            fileInfo _fileinforObj = (fileInfo)fileinforobj;
            // Order matters: the effect index is stored first, then the crop image, temp thumbnail
            // and strip image are rebuilt from it, and the browser preview is refreshed last.
            _fileinforObj.PicEffect = index;
            cropEdit1.Uimage = _fileinforObj.GetImage(false, false, _fileinforObj.PicEffect);
            cropEdit1.ChaneYRect(_fileinforObj.PicSelRect);
            _fileinforObj.SetTempBmpFile(EffectView.EffShowRect.Size);
            Bitmap img = new Bitmap(_fileinforObj.TempThumBmpPath);
            hListView1.SetSelectItemImage(img);
            img.Dispose();

            PrevoewWebSwf((fileInfo)hListView1.SelectFileInforObj());
        }

        private void hListView1_GetTranThumImage(object sender, object fileInforOBj)
        {
            try
            {
                HlistItem itemObj = (HlistItem)sender;
                fileInfo fileinforObj = (fileInfo)fileInforOBj;
                String tranPath;
                // Any failure, such as a transition name that is not a key or an unreadable image
                // file, is swallowed, leaving the strip item without a transition image.
                tranPath = Fun.TranDictList[fileinforObj.Transition];
                Bitmap tranBmp = new Bitmap(Fun.TranDictList[fileinforObj.Transition]);
                itemObj.tempPicBox.Image = tranBmp;
            }
            catch (Exception)
            {
            }
        }
        //过渡改变的时候
        private void TranView_ChooseItem(string tranName)
        {
            fileInfo fileinforObj = (fileInfo)hListView1.SelectFileInforObj();
            // The chosen name must be a key of Fun.TranDictList, since its thumbnail path is
            // looked up directly.
            fileinforObj.Transition = tranName;
            Bitmap tranBmp = new Bitmap(Fun.TranDictList[tranName]);
            hListView1.SetSelectItemTranImage(tranBmp);

            PrevoewWebSwf(fileinforObj);
        }
        /// <summary>
        /// 预览界面swf
        /// </summary>
        private void PrevoewWebSwf(fileInfo fileinfor)
        {
            // The swf named after the item's transition is copied over effect.swf in the preview
            // folder, replacing any earlier copy.
            File.Copy(SysSetInfo.SysUserSetInfo.ApPathStr + "FlashResource\\Trans\\" + fileinfor.Transition
               + ".Swf", SysSetInfo.SysUserSetInfo.PreviewImagePath + "\\effect.swf", true);

            Bitmap bmp = fileinfor.GetImage(false, true, fileinfor.PicEffect);
            // GetBmp fits the image to the browser's size before it is drawn onto a white canvas
            // of that size.
            bmp = fileinfor.GetBmp(ref bmp, WebBor.Size);

            //保存第一张图片
            Bitmap img1 = new Bitmap(WebBor.Size.Width, WebBor.Height);
            Graphics gp = Graphics.FromImage(img1);
            gp.Clear(Color.White);
            // The image is centred with integer division: a 150x100 image on a 173x158 canvas goes
            // to (11, 29), since 23/2 and 58/2 round down.
            Rectangle sourceRect = new Rectangle((img1.Width - bmp.Width) / 2, (img1.Height - bmp.Height) / 2, bmp.Width, bmp.Height);
            gp.DrawImage(bmp, sourceRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            gp.Dispose();
            // The current item becomes prev.jpg; the item after it becomes next.jpg below.
            img1.Save(SysSetInfo.SysUserSetInfo.PreviewImagePath + "\\prev.jpg", ImageFormat.Jpeg);
            img1.Dispose();
            bmp.Dispose();

            int curNum = Fun.FileInforList.IndexOf(fileinfor);
            // The next item wraps: after the last one comes index 0, so with a single item prev
            // and next show the same picture.
            curNum = Fun.FileInforList.Count - 1 == curNum ? 0 : curNum + 1;
            bmp = Fun.FileInforList[curNum].GetImage(false, true, Fun.FileInforList[curNum].PicEffect);
            bmp = fileinfor.GetBmp(ref bmp, WebBor.Size);
            // This canvas is cleared to white like the first one.
            img1 = new Bitmap(WebBor.Size.Width, WebBor.Height);
            gp = Graphics.FromImage(img1);
            gp.Clear(Color.White);
            sourceRect = new Rectangle((img1.Width - bmp.Width) / 2, (img1.Height - bmp.Height) / 2, bmp.Width, bmp.Height);
            gp.DrawImage(bmp, sourceRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            gp.Dispose();
            img1.Save(SysSetInfo.SysUserSetInfo.PreviewImagePath + "\\next.jpg", ImageFormat.Jpeg);
            img1.Dispose();
            bmp.Dispose();

            // The browser is navigated only after the swf and both images are written, so the
            // preview page picks up the new files.
            WebBor.Navigate(SysSetInfo.SysUserSetInfo.PreviewEffectPath);
        }

        void hListView1_SelFileObjTran(bool TranPan)
        {
            // Switches the tab to transition (index 2). The bool parameter, named like the panel
            // field, hides that field inside this method and is not read.
            abBtnObject.SelectIndex = 2;
            TranBtn.Selected = true;
            CropBtn.Selected = false;
            EffectBtn.Selected = false;
        }

        private void FormEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A copy is walked, because disposing a control removes it from Controls.
            foreach (Control con in this.Controls.Cast<Control>().ToArray())
            {
                // Only direct children are disposed here; controls nested in panels are disposed
                // through their parent's Dispose.
                con.Dispose();
            }
        }

        /// <summary>
        /// 定时器控制控件显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Items before the first five shown are indexes 0..LeftCount-1, and the item index is
            // passed as the strip position.
            if (LeftCount > 0)
            {
                for (int i = 0; i < LeftCount; i++)
                {
                    Bitmap img = new Bitmap(Fun.FileInforList[i].TempThumBmpPath);
                    hListView1.AddItem(Fun.FileInforList[i], img, i);
                    img.Dispose();
                }
            }
            if (RightCount > 0)
            {
                // The trailing items are the last RightCount of the list, e.g. 12 items with
                // RightCount 4 gives indexes 8..11.
                for (int i = Fun.FileInforList.Count - RightCount; i < Fun.FileInforList.Count; i++)
                {
                    Bitmap img = new Bitmap(Fun.FileInforList[i].TempThumBmpPath);
                    hListView1.AddItem(Fun.FileInforList[i], img, i);
                    img.Dispose();
                }
            }
            //显示网页预览
            PrevoewWebSwf((fileInfo)ObjFileInfor);
            // Disabling the timer at the end makes this run once per load.
            timer1.Enabled = false;
        }
        private void hListView1_Scroll(object sender, ScrollEventArgs e)
        {
            Rectangle Display = hListView1.DisplayRectangle;
            // The end of the strip is reached when the visible right edge plus the scroll offset
            // covers the full display width, e.g. width 1530, client 869 and offset 661. The
            // arguments are never read, so the buttons call this with null to refresh their state.
            if (Display.Width <= hListView1.HorizontalScroll.Value + hListView1.ClientRectangle.Right)
            {
                MoveLeftBtn.Enabled = true;
                MoveRightBtn.Enabled = false;
            }
            else if (hListView1.HorizontalScroll.Value == 0)
            {
                MoveLeftBtn.Enabled = false;
                MoveRightBtn.Enabled = true;
            }
            else
            {
                MoveLeftBtn.Enabled = true;
                MoveRightBtn.Enabled = true;
            }
        }
        /// <summary>
        /// 滚动列表
        /// </summary>
        private void MoveLeftBtn_Click(object sender, EventArgs e)
        {
            // One click moves 10 pixels, stopping at 0.
            hListView1.HorizontalScroll.Value = Math.Max(hListView1.HorizontalScroll.Value - 10, 0);
            hListView1_Scroll(null, null);
        }
        /// <summary>
        /// 鼠标按下向左滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveLeftBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Holding a button starts the repeat timer; both buttons' MouseUp stops it through
            // MoveRightBtn_MouseUp. Click still fires on release, adding one more 10 pixel step.
            isleft = true;
            MoveScroll.Enabled = true;
        }

        private void MoveRightBtn_Click(object sender, EventArgs e)
        {
            hListView1.HorizontalScroll.Value += 10;
            hListView1_Scroll(null, null);
        }
        private void MoveRightBtn_MouseDown(object sender, MouseEventArgs e)
        {
            isleft = false;
            MoveScroll.Enabled = true;
        }

        private void MoveRightBtn_MouseUp(object sender, MouseEventArgs e)
        {
            MoveScroll.Enabled = false;
        }
        private void MoveScroll_Tick(object sender, EventArgs e)
        {
            // Left scrolling stops at 0 by both the check and the Math.Max clamp.
            if (isleft)
            {
                if (hListView1.HorizontalScroll.Value > 0)
                {
                    hListView1.HorizontalScroll.Value = Math.Max(hListView1.HorizontalScroll.Value - 10, 0);
                    hListView1_Scroll(null, null);
                }
            }
            else
            {
                hListView1.HorizontalScroll.Value += 10;
                hListView1_Scroll(null, null);
            }
        }

        #endregion

        #region 给DefWndProc注入消息
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Messages with id 5 are handled here and not passed to the base: wParam 0 starts
                // the fade-in and 1 hides the form; other wParam values are dropped.
                case 5:
                    IntPtr wParam = m.WParam;
                    switch (wParam.ToInt32())
                    {
                        case 0:
                            StartTimer.Enabled = true;
                            break;
                        case 1: this.Opacity = 0;
                            break;
                    }
                    break;
                default: base.DefWndProc(ref m);
                    break;

            }

        }


        #endregion
        private void StartTimer_Tick(object sender, EventArgs e)
        {
            // From Opacity 0, two ticks give 0.5 and then 1, where the timer turns itself off.
            this.Opacity += 0.5;
            if (this.Opacity == 1)
            {
                (sender as Timer).Enabled = false;
            }

        }
        /// <summary>
        /// Direction for MoveScroll_Tick, set by whichever move button was pressed.
        /// </summary>
        private bool isleft;//鼠标向左滚动
        /// <summary>
        /// Number of items before the first one added on load, all of them added later by
        /// timer1_Tick.
        /// </summary>
        private int LeftCount;//前面加载图片的相册
        /// <summary>
        /// Number of items after the last one added on load, all of them added later by
        /// timer1_Tick; it is negative when the list has fewer than five items.
        /// </summary>
        private int RightCount;//后面相册数量
        object ObjFileInfor;//当前打开相册项目
    }
}
