/*
 * Runs the main window. Photos and music picked through file dialogs go into the shared lists
 * Fun.FileInforList and Fun.MusicFileInforList and into the PhotoList and MusicList views, whose
 * delete, reorder and edit events keep the lists in step with the views. Gallery tiles hold native
 * pointers taken from Fun.CustomDictList, and choosing a tile sets Fun.CustomInforSelected, which
 * Publish reads. Publish fills the shared Fun.SwfcombineArgR, copies it to unmanaged memory and
 * runs the native combine on a worker thread while a modal progress window pumps messages.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DRM.FaceManager;
using PhotoSlip.converter;
using PhotoSlip.CustContrls;
using PhotoSlip.CustContrls.FileListView;
using PhotoSlip.CustContrls.MusicView;
using PhotoSlip.Public;
using ShowMessage;

namespace PhotoSlip
{
    /// <summary>
    /// The main window: the photos, the music, the template gallery, and publishing.
    /// </summary>
    public partial class FormMain : FormBase
    {
        public FormMain()
        {
            InitializeComponent();
            // SetControlParent moves the controls that InitializeComponent creates, so it has to
            // run after it.
            SetControlParent();
            FaceOption.LoadFaceForControl(this);
            // The window icon is the first icon (index 0) embedded in the running executable,
            // taken through a native handle.
            Icon = Icon.FromHandle(UConut.ExtractIcon(0, Application.ExecutablePath, 0));

            // Photo tiles are 150 by 138 pixels, three across. The 85 by 70 size of ThumImageRect
            // is what PhotoList_GetInfo asks ThreadBmp to render.
            PhotoList.ItemSize = new Size(150, 138);
            PhotoList.HNum = 3;
            PhotoList.ThumImageRect = new Rectangle(60, 5, 85, 70);
            MusicList.ItemSize = new Size(140, 30);
            MusicList.TitleRect = new Rectangle(28, 8, 108, 16);
            MusicList.PaddingAll = 4;
            // The gallery is filled first, so the tile for Fun.CustomInforSelected is already
            // there when SelectItem runs.
            AddTemplates();
            Gallery.SelectItem(Fun.CustomInforSelected);
        }

        /// <summary>
        /// Reparents the controls onto pic_main, as the other windows do.
        /// </summary>
        private void SetControlParent()
        {
            // ToArray takes a snapshot first, because setting Parent removes each control from
            // Controls while the loop runs. pic_main is left out, since it cannot be its own
            // parent.
            foreach (Control control in Controls.Cast<Control>().Where(c => c != pic_main).ToArray())
            {
                control.Parent = pic_main;
            }
        }

        /// <summary>
        /// The title names the product and its trial or standard edition.
        /// </summary>
        public void UpdateTitleMiddle()
        {
            // IsRegist 0 gives the standard name, and any other value gives the trial name.
            Text = ReleaseInfo.ProdectName + " " + (ReleaseInfo.IsRegist == 0 ? ReleaseInfo.Std_Name : ReleaseInfo.Trial_Name);
            TitleLab.Text = Text;
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The registration window stays hidden behind this one, so the program ends here.
            Application.Exit();
        }

        #region 图片
        /// <summary>
        /// The files the user picks, or none when the dialog is cancelled.
        /// </summary>
        private static string[] AskFiles(string filter)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = filter;
            // A cancelled dialog returns an empty array, so AddPhotos and AddMusic just loop zero
            // times.
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : new string[0];
        }

        private void AddPhotoBtn_Click(object sender, EventArgs e)
        {
            AddPhotos(AskFiles("Image Files|*.jpg;*.jpeg;*.png;*.bmp;*.gif|All Files|*.*"));
        }

        public void AddPhotos(string[] files)
        {
            foreach (string file in files)
            {
                // The constructor opens the picture to size the crop, so a file that is not a
                // readable image throws here. Any earlier files of the batch stay added.
                fileInfo photo = new fileInfo(file);
                Fun.FileInforList.Add(photo);
                // The tile carries the same object that goes into the shared list, so the delete
                // and reorder events can map a tile back to its list entry.
                PhotoList.AddItem(photo);
            }
        }

        /// <summary>
        /// Renders the tile's thumbnail: ThreadBmp sends it to the tile (message 1125) and saves
        /// TempThumBmpPath.
        /// </summary>
        private void PhotoList_GetInfo(object sender, object FileInforObj)
        {
            FileItem item = (FileItem)sender;
            fileInfo photo = (fileInfo)FileInforObj;
            // Both sizes are the tile's thumbnail rectangle, 85 by 70 with the constructor's
            // settings. The new object is not kept.
            new ThreadBmp(item.Handle, photo, false, true, item.ThumImageRect.Size, item.ThumImageRect.Size);
            item.SetTitle(Path.GetFileName(photo.FileName));
        }

        /// <summary>
        /// The crop is kept in pixels of the turned picture, so a turn selects the whole of it.
        /// </summary>
        private void PhotoList_RotatStatu(object FileInforObj, int x)
        {
            fileInfo photo = (fileInfo)FileInforObj;
            // The rotation is set before GetImage, so the measured bitmap has the turned size. If
            // a turn swaps the sides, a 400 by 300 photo gets a 300 by 400 crop.
            photo.RotationStatus = x;
            // The image is taken full size, uncropped and with no effect; it is only measured and
            // then disposed.
            using (Bitmap picture = photo.GetImage(false, false, 0))
            {
                photo.PicSelRect = new Rectangle(Point.Empty, picture.Size);
            }
        }

        private void PhotoList_DelItem(object FileInforObj)
        {
            // fileInfo does not override Equals, so Remove matches by reference. An object that is
            // not in the list leaves it unchanged.
            Fun.FileInforList.Remove((fileInfo)FileInforObj);
        }

        private void PhotoList_ChangOrder()
        {
            Fun.FileInforList.Clear();
            // The list is rebuilt in the view's order, so a drag reorder in PhotoList carries over
            // to the shared list that Publish uses.
            Fun.FileInforList.AddRange(PhotoList.FileItemList.Select(item => (fileInfo)item.PImageFile));
        }

        private void PhotoList_SteupItem(object sender, object FileInforObj)
        {
            // The editor gets all tiles, so it can change any photo. That is why every thumbnail
            // is refreshed afterwards, not only the one opened.
            using (FormEdit edit = new FormEdit(FileInforObj, PhotoList.FileItemList))
            {
                edit.ShowDialog();
            }
            foreach (FileItem item in PhotoList.FileItemList)
            {
                item.RefreshThumImage();
            }
        }

        private void PhotoList_IsEmpty(bool IsEmpty)
        {
            // Publishing needs at least one photo.
            PublishBtn.Enabled = !IsEmpty;
        }
        #endregion

        #region 音乐
        private void AddMusicBtn_Click(object sender, EventArgs e)
        {
            AddMusic(AskFiles("Music Files|*.mp3|All Files|*.*"));
        }

        public void AddMusic(string[] files)
        {
            foreach (string file in files)
            {
                // A track uses the parameterless constructor: no temp paths and no image opened,
                // so any file is accepted.
                fileInfo track = new fileInfo();
                track.FileName = file;
                Fun.MusicFileInforList.Add(track);
                MusicList.AddItem(track);
            }
        }

        private void MusicList_GetInfo(object sender, object FileInforObj)
        {
            ((MusicItem)sender).SetTitle(Path.GetFileName(((fileInfo)FileInforObj).FileName));
        }

        private void MusicList_DelItem(object FileInforObj)
        {
            Fun.MusicFileInforList.Remove((fileInfo)FileInforObj);
        }

        private void MusicList_ShowMoveBtn(bool leftBtn, bool rightBtn)
        {
            // The view reports which arrows apply, and each arrow's visibility follows that
            // report.
            MusicLeftBtn.Visible = leftBtn;
            MusicRightBtn.Visible = rightBtn;
        }

        private void MusicLeftBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown starts a move, and the shared MusicMoveBtn_MouseUp handler ends it with
            // StopMove.
            MusicList.LeftMove();
        }

        private void MusicRightBtn_MouseDown(object sender, MouseEventArgs e)
        {
            MusicList.RightMove();
        }

        private void MusicMoveBtn_MouseUp(object sender, MouseEventArgs e)
        {
            MusicList.StopMove();
        }
        #endregion

        #region 模板
        /// <summary>
        /// Counts the CustomDictList entries already shown as tiles. It only grows, so each call
        /// adds just the new entries.
        /// </summary>
        private int shownTemplates;

        /// <summary>
        /// Adds a gallery tile for each template of Fun.CustomDictList that is not shown yet.
        /// </summary>
        private void AddTemplates()
        {
            // The first call starts at 0 and adds every entry. If the designer grows the list from
            // 5 to 6 entries, the next call adds only index 5.
            for (; shownTemplates < Fun.CustomDictList.Count; shownTemplates++)
            {
                IntPtr entry = Fun.CustomDictList[shownTemplates];
                // Each entry points to a native CustomInfor struct. It is copied into a managed
                // struct only to read the name and path; the tile keeps the pointer.
                Fun.CustomInfor template = (Fun.CustomInfor)Marshal.PtrToStructure(entry, typeof(Fun.CustomInfor));
                // Only a path ending exactly in lower-case ".jpg" gets a preview bitmap; any other
                // path gets null.
                Gallery.AddItem(entry, template.CustomName, Path.GetExtension(template.CustomPath) == ".jpg" ? new Bitmap(template.CustomPath) : null);
            }
        }

        private void Gallery_ChooseItem(object StencilObj)
        {
            Fun.CustomInforSelected = (IntPtr)StencilObj;
        }

        /// <summary>
        /// Opens the template's settings on an unpacked preview of the slideshow in TempPreview.
        /// </summary>
        private void Gallery_SteupItem(object sender, object StencilObj)
        {
            // Only Is_package changes here; the other fields keep whatever the last Publish left
            // in the shared struct.
            Fun.SwfcombineArgR.Is_package = 0;
            new ConverterSwf(Handle, false);
            string preview = SysSetInfo.SysUserSetInfo.AppDataPathStr + "TempPreview";
            // The old preview folder goes first, because Directory.Move throws when the target
            // exists. The move also leaves no temp folder behind.
            Fun.DeleteFolder(preview);
            Directory.Move(SysSetInfo.SysUserSetInfo.AppDataPathStr + "temp", preview);
            using (FormTemplate template = new FormTemplate(StencilObj, preview + "\\app.swf"))
            {
                template.ShowDialog();
            }
        }
        #endregion

        #region 发布
        private void PublishBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = SysSetInfo.SysUserSetInfo.OutPutPath;
            dialog.Filter = "Flash Movie|*.swf";
            dialog.FileName = "Slideshow.swf";
            // Publish runs only when the user confirms a file name.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Publish(dialog.FileName);
            }
        }

        /// <summary>
        /// Fills Fun.SwfcombineArgR from the selected template as SlideDesignForm's export does,
        /// then converts and packs on a worker thread behind FormShowProgress.
        /// </summary>
        public void Publish(string outFileName)
        {
            // Reads the selected template through its native pointer, so a template must be
            // selected before publishing.
            Fun.CustomInfor template = (Fun.CustomInfor)Marshal.PtrToStructure(Fun.CustomInforSelected, typeof(Fun.CustomInfor));
            Color backColor = template.UsetInfor.bgColor;
            // A fresh struct replaces the shared one, so the Is_package 0 from Gallery_SteupItem
            // does not carry over.
            Fun.SwfcombineArgR = new FunDLL.SwfCombineArg();
            Fun.SwfcombineArgR.TempFolder = SysSetInfo.SysUserSetInfo.AppDataPathStr + "temp\\";
            Fun.SwfcombineArgR.module_Width = Fun.SwfcombineArgR.swf_Width = template.UsetInfor.module_Width;
            Fun.SwfcombineArgR.module_Height = Fun.SwfcombineArgR.swf_Height = template.UsetInfor.module_Height;
            Fun.SwfcombineArgR.swf_Frame = Fun.FramArrvalue[0];
            // The alpha is dropped, and the "#RRGGBB" text becomes a hex number. For example, R
            // 255, G 128, B 0 gives "#FF8000", then "0xFF8000", then 16744448; Convert.ToUInt32
            // with base 16 accepts the 0x prefix.
            Fun.SwfcombineArgR.swf_backcolor = Convert.ToUInt32(ColorTranslator.ToHtml(Color.FromArgb(backColor.R, backColor.G, backColor.B)).Replace("#", "0x"), 16);
            Fun.SwfcombineArgR.Dynamictime = -1;
            Fun.SwfcombineArgR.Is_ExpirationReminder = 0;
            Fun.SwfcombineArgR.Is_package = 1;
            // An unregistered copy (IsRegist 1) keeps the trial watermark.
            Fun.SwfcombineArgR.Is_watermark = ReleaseInfo.IsRegist == 0 ? 0 : 1;
            Fun.SwfcombineArgR.waterlink = ReleaseInfo.ProductPage;
            Fun.SwfcombineArgR.watermarkFileName = SysSetInfo.SysUserSetInfo.ApPathStr + "watermark.jpg";
            Fun.SwfcombineArgR.tooltipFileName = SysSetInfo.SysUserSetInfo.ApPathStr + "watermark.jpg";
            Fun.SwfcombineArgR.outFileName = outFileName;

            FormShowProgress progress = new FormShowProgress("Converting", Fun.FileInforList.Count);
            // The struct is copied to unmanaged memory for swfcombine. fDeleteOld is false because
            // the block is fresh.
            IntPtr argPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FunDLL.SwfCombineArg)));
            Marshal.StructureToPtr(Fun.SwfcombineArgR, argPtr, false);
            // The shared progress counters are reset before the run.
            Fun.LoadCount = 0;
            Fun.LoadFileName = "";
            // The handle is read on the UI thread, which creates the window before the worker
            // sends to it.
            IntPtr progressHandle = progress.Handle;
            Thread thread = new Thread(() =>
            {
                new ConverterSwf(progressHandle, false);
                // A return of 0 from swfcombine is sent as wParam 0 and any other code as 1.
                // SendMessage blocks the worker until the progress window's modal loop handles the
                // message.
                FunDLL.SendMessage(progressHandle, FormShowProgress.WM_FINISHONE, FunDLL.swfcombine(argPtr) == 0 ? 0 : 1, IntPtr.Zero);
            });
            thread.Start();
            // ShowDialog pumps messages until the progress window closes. Join then waits for the
            // worker, so argPtr is freed only after swfcombine is done with it.
            DialogResult result = progress.ShowDialog();
            thread.Join();
            Marshal.FreeHGlobal(argPtr);
            progress.Dispose();
            // Only DialogResult.OK counts as success.
            if (result == DialogResult.OK)
            {
                MsgBox.Show("Information", "\r\n\r\n\r\n Conversion succeeded.", MsgBtn.Confirm, MsgPicBox.Information);
            }
            else
            {
                MsgBox.Show("Error", "\r\n\r\n\r\n Conversion failed.", MsgBtn.Confirm, MsgPicBox.Error);
            }
        }
        #endregion

        private void AboutBtn_Click(object sender, EventArgs e)
        {
            using (About about = new About())
            {
                about.ShowDialog();
            }
        }

        private void DesignBtn_Click(object sender, EventArgs e)
        {
            using (SlideDesignForm design = new SlideDesignForm())
            {
                design.ShowDialog();
            }
            // Picks up entries appended to Fun.CustomDictList while the designer was open. Entries
            // already shown are not added again.
            AddTemplates();
        }
    }
}
