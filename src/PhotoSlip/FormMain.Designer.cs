namespace PhotoSlip
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TitleLab = new System.Windows.Forms.Label();
            this.PhotoPan = new System.Windows.Forms.Panel();
            this.PhotoList = new PhotoSlip.CustContrls.FileListView.FileListView();
            this.Gallery = new PhotoSlip.CustContrls.WebListView.WebListView();
            this.MusicLeftBtn = new PhotoSlip.CustContrls.NewButton();
            this.MusicList = new PhotoSlip.CustContrls.MusicView.MusicView();
            this.MusicRightBtn = new PhotoSlip.CustContrls.NewButton();
            this.AddPhotoBtn = new PhotoSlip.CustContrls.NewButton();
            this.AddMusicBtn = new PhotoSlip.CustContrls.NewButton();
            this.DesignBtn = new PhotoSlip.CustContrls.NewButton();
            this.AboutBtn = new PhotoSlip.CustContrls.NewButton();
            this.PublishBtn = new PhotoSlip.CustContrls.NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).BeginInit();
            this.pic_main.SuspendLayout();
            this.PhotoPan.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_min
            // 
            this.btn_min.Size = new System.Drawing.Size(30, 30);
            // 
            // btn_close
            // 
            this.btn_close.Size = new System.Drawing.Size(44, 30);
            // 
            // TitleLab
            // 
            this.TitleLab.Location = new System.Drawing.Point(12, 12);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(300, 12);
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            // 
            // PhotoPan
            // 
            this.PhotoPan.Location = new System.Drawing.Point(10, 40);
            this.PhotoPan.Name = "PhotoPan";
            this.PhotoPan.Size = new System.Drawing.Size(500, 420);
            this.PhotoPan.BackColor = System.Drawing.Color.White;
            this.PhotoPan.Controls.Add(this.PhotoList);
            // 
            // PhotoList
            // 
            this.PhotoList.Name = "PhotoList";
            this.PhotoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PhotoList.SteupItem += new PhotoSlip.CustContrls.FileListView.FileListView.SteupItemDel(this.PhotoList_SteupItem);
            this.PhotoList.GetInfo += new PhotoSlip.CustContrls.FileListView.FileListView.GetInfoDel(this.PhotoList_GetInfo);
            this.PhotoList.RotatStatu += new PhotoSlip.CustContrls.FileListView.FileListView.RotatStatDel(this.PhotoList_RotatStatu);
            this.PhotoList.DelItem += new PhotoSlip.CustContrls.FileListView.FileListView.DelItemDel(this.PhotoList_DelItem);
            this.PhotoList.ChangOrder += new PhotoSlip.CustContrls.FileListView.FileListView.ChangOrderDel(this.PhotoList_ChangOrder);
            this.PhotoList.IsEmpty += new PhotoSlip.CustContrls.FileListView.FileListView.IsEmptyDel(this.PhotoList_IsEmpty);
            // 
            // Gallery
            // 
            this.Gallery.Location = new System.Drawing.Point(520, 40);
            this.Gallery.Name = "Gallery";
            this.Gallery.Size = new System.Drawing.Size(290, 420);
            this.Gallery.ChooseItem += new PhotoSlip.CustContrls.WebListView.WebListView.ChooseItemDel(this.Gallery_ChooseItem);
            this.Gallery.SteupItem += new PhotoSlip.CustContrls.WebListView.WebListView.SteupItemDel(this.Gallery_SteupItem);
            // 
            // MusicLeftBtn
            // 
            this.MusicLeftBtn.Location = new System.Drawing.Point(10, 470);
            this.MusicLeftBtn.Name = "MusicLeftBtn";
            this.MusicLeftBtn.Size = new System.Drawing.Size(20, 40);
            this.MusicLeftBtn.Visible = false;
            this.MusicLeftBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MusicLeftBtn_MouseDown);
            this.MusicLeftBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MusicMoveBtn_MouseUp);
            // 
            // MusicList
            // 
            this.MusicList.Location = new System.Drawing.Point(32, 470);
            this.MusicList.Name = "MusicList";
            this.MusicList.Size = new System.Drawing.Size(456, 40);
            this.MusicList.GetInfo += new PhotoSlip.CustContrls.MusicView.MusicView.GetInfoDel(this.MusicList_GetInfo);
            this.MusicList.DelItem += new PhotoSlip.CustContrls.MusicView.MusicView.DelItemDel(this.MusicList_DelItem);
            this.MusicList.ShowMoveBtn += new PhotoSlip.CustContrls.MusicView.MusicView.ShowMoveBtnDel(this.MusicList_ShowMoveBtn);
            // 
            // MusicRightBtn
            // 
            this.MusicRightBtn.Location = new System.Drawing.Point(490, 470);
            this.MusicRightBtn.Name = "MusicRightBtn";
            this.MusicRightBtn.Size = new System.Drawing.Size(20, 40);
            this.MusicRightBtn.Visible = false;
            this.MusicRightBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MusicRightBtn_MouseDown);
            this.MusicRightBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MusicMoveBtn_MouseUp);
            // 
            // AddPhotoBtn
            // 
            this.AddPhotoBtn.Location = new System.Drawing.Point(10, 530);
            this.AddPhotoBtn.Name = "AddPhotoBtn";
            this.AddPhotoBtn.Size = new System.Drawing.Size(100, 30);
            this.AddPhotoBtn.Click += new System.EventHandler(this.AddPhotoBtn_Click);
            // 
            // AddMusicBtn
            // 
            this.AddMusicBtn.Location = new System.Drawing.Point(120, 530);
            this.AddMusicBtn.Name = "AddMusicBtn";
            this.AddMusicBtn.Size = new System.Drawing.Size(100, 30);
            this.AddMusicBtn.Click += new System.EventHandler(this.AddMusicBtn_Click);
            // 
            // DesignBtn
            // 
            this.DesignBtn.Location = new System.Drawing.Point(230, 530);
            this.DesignBtn.Name = "DesignBtn";
            this.DesignBtn.Size = new System.Drawing.Size(100, 30);
            this.DesignBtn.Click += new System.EventHandler(this.DesignBtn_Click);
            // 
            // AboutBtn
            // 
            this.AboutBtn.Location = new System.Drawing.Point(340, 530);
            this.AboutBtn.Name = "AboutBtn";
            this.AboutBtn.Size = new System.Drawing.Size(100, 30);
            this.AboutBtn.Click += new System.EventHandler(this.AboutBtn_Click);
            // 
            // PublishBtn
            // 
            this.PublishBtn.Location = new System.Drawing.Point(690, 530);
            this.PublishBtn.Name = "PublishBtn";
            this.PublishBtn.Size = new System.Drawing.Size(120, 30);
            this.PublishBtn.Enabled = false;
            this.PublishBtn.Click += new System.EventHandler(this.PublishBtn_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 570);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.PhotoPan);
            this.Controls.Add(this.Gallery);
            this.Controls.Add(this.MusicLeftBtn);
            this.Controls.Add(this.MusicList);
            this.Controls.Add(this.MusicRightBtn);
            this.Controls.Add(this.AddPhotoBtn);
            this.Controls.Add(this.AddMusicBtn);
            this.Controls.Add(this.DesignBtn);
            this.Controls.Add(this.AboutBtn);
            this.Controls.Add(this.PublishBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Controls.SetChildIndex(this.TitleLab, 0);
            this.Controls.SetChildIndex(this.PhotoPan, 0);
            this.Controls.SetChildIndex(this.Gallery, 0);
            this.Controls.SetChildIndex(this.MusicLeftBtn, 0);
            this.Controls.SetChildIndex(this.MusicList, 0);
            this.Controls.SetChildIndex(this.MusicRightBtn, 0);
            this.Controls.SetChildIndex(this.AddPhotoBtn, 0);
            this.Controls.SetChildIndex(this.AddMusicBtn, 0);
            this.Controls.SetChildIndex(this.DesignBtn, 0);
            this.Controls.SetChildIndex(this.AboutBtn, 0);
            this.Controls.SetChildIndex(this.PublishBtn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_main)).EndInit();
            this.pic_main.ResumeLayout(false);
            this.PhotoPan.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label TitleLab;
        private System.Windows.Forms.Panel PhotoPan;
        private PhotoSlip.CustContrls.FileListView.FileListView PhotoList;
        private PhotoSlip.CustContrls.WebListView.WebListView Gallery;
        private PhotoSlip.CustContrls.NewButton MusicLeftBtn;
        private PhotoSlip.CustContrls.MusicView.MusicView MusicList;
        private PhotoSlip.CustContrls.NewButton MusicRightBtn;
        private PhotoSlip.CustContrls.NewButton AddPhotoBtn;
        private PhotoSlip.CustContrls.NewButton AddMusicBtn;
        private PhotoSlip.CustContrls.NewButton DesignBtn;
        private PhotoSlip.CustContrls.NewButton AboutBtn;
        private PhotoSlip.CustContrls.NewButton PublishBtn;
    }
}
