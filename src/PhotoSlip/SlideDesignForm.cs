/*
 * Runs a borderless slide-template editor whose editing happens in an HTML page loaded into a
 * WebBrowser. The form calls the page's script functions isReady, importConfig, exportConfig,
 * setEditAreaSize, setFilePath, preview and isChanged, and the page can call the form's public
 * methods back. Export first saves the page's XML into the folder of the third Fun.TemplateRList
 * entry and swaps a record built from it into Fun.CustomInforSelected. It then runs the conversion
 * on a worker thread behind a modal progress form, restores the earlier selection, and on success
 * registers new .swf files in Fun.CustomDictList. A custom DefWndProc and StartTimer fade the
 * window back in after MinBtn hides it.
 */
namespace PhotoSlip
{
    using PhotoSlip.CustContrls;
    using PhotoSlip.converter;
    using static PhotoSlip.SysSetInfo;
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    /// <summary>
    /// COM visibility is needed because the form is handed to the WebBrowser as ObjectForScripting,
    /// so its public methods (OpenXmlFile, Browser, OnReady, EntryPointConvert) can be called from
    /// the page's script.
    /// </summary>
    [ComVisible(true)]
    public class SlideDesignForm : Form
    {
        /// <summary>
        /// Owns StartTimer and toolTip1, which are created with this container, so Dispose releases
        /// them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private NewButton NewXmlBtn;
        private NewButton OpenFileBtn;
        private NewButton SaveXMLBtn;
        private NewButton PreviewBtn;
        private NewButton OutputBtn;
        private OpenFileDialog OpenXMLFileDal;
        private OpenFileDialog OpenFileDia;
        private PageSetupDialog pageSetupDialog1;
        private Panel WebPan;
        private Label TitleLab;
        private PictureBox MainImage;
        private System.Windows.Forms.Timer StartTimer;
        private SaveFileDialog SaveXmlDia;
        private WebBrowser webBrowser1;
        private NewButton ExitBtn;
        private NewButton MinBtn;
        private ToolTip toolTip1;
        /// <summary>
        /// Template size in pixels, 750 by 540 until NewXmlBtn_Click asks for a size or ExportBtn
        /// reads one from the saved XML; ExportBtn passes whatever value is current to the
        /// converter.
        /// </summary>
        private int Twidth = 750;
        private int Theight = 540;
        /// <summary>
        /// Value of Fun.CustomInforSelected saved at the start of an export and put back once the
        /// export ends.
        /// </summary>
        private IntPtr OrPtr;
        /// <summary>
        /// Full path of the XML written by the latest export; EntryPointConvert reads it on the
        /// worker thread, and a failed export deletes it.
        /// </summary>
        private String savefilename = string.Empty;
        /// <summary>
        /// Bundles the values the worker thread needs into the single object that
        /// ParameterizedThreadStart allows: ExportBtn puts the progress form's handle in MainFrmP,
        /// the unmanaged SwfCombineArg block in FinishFrmP, and leaves IsPreview at false.
        /// </summary>
        private class AddHanleParams
        {
            public IntPtr MainFrmP;
            public IntPtr FinishFrmP;
            public bool IsPreview;
            public AddHanleParams(IntPtr MainFrm, IntPtr FinishFrm, bool Preview = false)
            {
                MainFrmP = MainFrm;
                FinishFrmP = FinishFrm;
                IsPreview = Preview;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sets up the file dialogs and their filters, the one-millisecond fade
        /// timer, and the buttons with their click handlers and tooltips. The constructor later
        /// makes the buttons transparent and moves them onto MainImage.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlideDesignForm));
            this.OpenXMLFileDal = new System.Windows.Forms.OpenFileDialog();
            this.OpenFileDia = new System.Windows.Forms.OpenFileDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.WebPan = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.TitleLab = new System.Windows.Forms.Label();
            this.MainImage = new System.Windows.Forms.PictureBox();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.SaveXmlDia = new System.Windows.Forms.SaveFileDialog();
            this.MinBtn = new PhotoSlip.CustContrls.NewButton();
            this.ExitBtn = new PhotoSlip.CustContrls.NewButton();
            this.OutputBtn = new PhotoSlip.CustContrls.NewButton();
            this.PreviewBtn = new PhotoSlip.CustContrls.NewButton();
            this.SaveXMLBtn = new PhotoSlip.CustContrls.NewButton();
            this.OpenFileBtn = new PhotoSlip.CustContrls.NewButton();
            this.NewXmlBtn = new PhotoSlip.CustContrls.NewButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.WebPan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).BeginInit();
            this.SuspendLayout();
            // 
            // OpenXMLFileDal
            // 
            this.OpenXMLFileDal.FileName = "openFileDialog1";
            this.OpenXMLFileDal.Filter = "Xml fles(*.xml)|*.Xml;";
            this.OpenXMLFileDal.Multiselect = true;
            // 
            // OpenFileDia
            // 
            this.OpenFileDia.FileName = "openFileDialog1";
            this.OpenFileDia.Filter = "All fles(*.jpg,*.png;*.swf)|*.jpg;*.png;*.swf";
            this.OpenFileDia.Multiselect = true;
            this.WebPan.Controls.Add(this.webBrowser1);
            this.WebPan.Location = new System.Drawing.Point(53, 73);
            this.WebPan.Name = "WebPan";
            this.WebPan.Size = new System.Drawing.Size(408, 154);
            this.WebPan.TabIndex = 10;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(408, 154);
            this.webBrowser1.TabIndex = 1;
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(434, 79);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(66, 13);
            this.TitleLab.TabIndex = 12;
            this.TitleLab.Text = "Slide Design";
            // 
            // MainImage
            // 
            this.MainImage.Location = new System.Drawing.Point(437, 105);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new System.Drawing.Size(69, 53);
            this.MainImage.TabIndex = 11;
            this.MainImage.TabStop = false;
            this.MainImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainImage_MouseDown);
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 1;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // SaveXmlDia
            // 
            this.SaveXmlDia.Filter = "XML files(*.xml)|*.xml;";
            // 
            // MinBtn
            // 
            this.MinBtn.BackColor = System.Drawing.Color.Red;
            this.MinBtn.Location = new System.Drawing.Point(455, 3);
            this.MinBtn.Name = "MinBtn";
            this.MinBtn.Size = new System.Drawing.Size(75, 23);
            this.MinBtn.TabIndex = 14;
            this.MinBtn.Click += new System.EventHandler(this.MinBtn_Click_1);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Red;
            this.ExitBtn.Location = new System.Drawing.Point(542, 3);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(75, 23);
            this.ExitBtn.TabIndex = 13;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // OutputBtn
            // 
            this.OutputBtn.BackColor = System.Drawing.Color.Red;
            this.OutputBtn.Location = new System.Drawing.Point(455, 31);
            this.OutputBtn.Name = "OutputBtn";
            this.OutputBtn.Size = new System.Drawing.Size(75, 23);
            this.OutputBtn.TabIndex = 9;
            this.toolTip1.SetToolTip(this.OutputBtn, "Generate");
            this.OutputBtn.Click += new System.EventHandler(this.ExportBtn);
            // 
            // PreviewBtn
            // 
            this.PreviewBtn.BackColor = System.Drawing.Color.Red;
            this.PreviewBtn.Location = new System.Drawing.Point(358, 31);
            this.PreviewBtn.Name = "PreviewBtn";
            this.PreviewBtn.Size = new System.Drawing.Size(75, 23);
            this.PreviewBtn.TabIndex = 8;
            this.toolTip1.SetToolTip(this.PreviewBtn, "Preview");
            this.PreviewBtn.Click += new System.EventHandler(this.PreviewBtn_Click);
            // 
            // SaveXMLBtn
            // 
            this.SaveXMLBtn.BackColor = System.Drawing.Color.Red;
            this.SaveXMLBtn.Location = new System.Drawing.Point(251, 31);
            this.SaveXMLBtn.Name = "SaveXMLBtn";
            this.SaveXMLBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveXMLBtn.TabIndex = 7;
            this.toolTip1.SetToolTip(this.SaveXMLBtn, "Save");
            this.SaveXMLBtn.Click += new System.EventHandler(this.SaveXMLBtn_Click);
            // 
            // OpenFileBtn
            // 
            this.OpenFileBtn.BackColor = System.Drawing.Color.Red;
            this.OpenFileBtn.Location = new System.Drawing.Point(151, 31);
            this.OpenFileBtn.Name = "OpenFileBtn";
            this.OpenFileBtn.Size = new System.Drawing.Size(75, 23);
            this.OpenFileBtn.TabIndex = 6;
            this.toolTip1.SetToolTip(this.OpenFileBtn, "Open");
            this.OpenFileBtn.Load += new System.EventHandler(this.OpenFileBtn_Load);
            this.OpenFileBtn.Click += new System.EventHandler(this.OpenFileBtn_Click);
            // 
            // NewXmlBtn
            // 
            this.NewXmlBtn.BackColor = System.Drawing.Color.Red;
            this.NewXmlBtn.Location = new System.Drawing.Point(53, 31);
            this.NewXmlBtn.Name = "NewXmlBtn";
            this.NewXmlBtn.Size = new System.Drawing.Size(75, 23);
            this.NewXmlBtn.TabIndex = 5;
            this.toolTip1.SetToolTip(this.NewXmlBtn, "New");
            this.NewXmlBtn.Load += new System.EventHandler(this.MinBtn_Load);
            this.NewXmlBtn.Click += new System.EventHandler(this.NewXmlBtn_Click);
            // 
            // SlideDesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(629, 401);
            this.Controls.Add(this.MinBtn);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.OutputBtn);
            this.Controls.Add(this.PreviewBtn);
            this.Controls.Add(this.SaveXMLBtn);
            this.Controls.Add(this.OpenFileBtn);
            this.Controls.Add(this.NewXmlBtn);
            this.Controls.Add(this.WebPan);
            this.Controls.Add(this.MainImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SlideDesignForm";
            this.Text = "SlideDesignForm";
            this.toolTip1.SetToolTip(this, "New");
            this.Load += new System.EventHandler(this.SlideDesignForm_Load);
            this.Shown += new System.EventHandler(this.SlideDesignForm_Shown);
            this.WebPan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Message 5 is handled here rather than passed to the base class, and MinBtn_Click_1
        /// depends on it. A wParam of 0 starts the fade-in, and a wParam of 1 drops Opacity to 0.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            int msg = m.Msg;
            if (msg == 5)
            {
                //把WParam的值转化成整形
                switch (m.WParam.ToInt32())
                {
                    case 0:
                        //如果等于0，就开启定时器
                        this.StartTimer.Enabled = true;
                        break;
                    case 1:
                        //接收到的值为1，就隐藏当前窗体
                        Opacity = 0;
                        break;
                }
            }
            else
            {
                //接收到其他Windows通知，直接让父窗体类去处理
                base.DefWndProc(ref m);
            }
        }
        //定时器事件
        private void StartTimer_Tick(object sender, EventArgs e)
        {
            // Starting from an Opacity of 0, the window is fully shown after two ticks: 0 becomes
            // 0.5, then 1, and the timer stops.
            Opacity += 0.5;
            if (Opacity == 1)
            {
                //停止定时器
                (sender as System.Windows.Forms.Timer).Enabled = false;

            }

        }
        /// <summary>
        /// Copies the user's skin and language options into UConut.ElementObject before
        /// Fun.ChangLang runs, so the language switch works from the current settings.
        /// </summary>
        public SlideDesignForm()
        {
            this.InitializeComponent();
            Fun.SetRangFrm(this, true);


            UConut.ElementObject.SelSkin = SysSetInfo.SysUserSetInfo.Options.SkinStr;

            UConut.ElementObject.CurrLangStr = SysSetInfo.SysUserSetInfo.Options.LangStr;
            UConut.ElementObject.ActiveFrm = this;
            Fun.ChangLang(this, "");
            // A transparent control shows its parent's background. Making the buttons and title
            // transparent and then moving them onto MainImage lets the picture show through them.
            NewXmlBtn.BackColor = OpenFileBtn.BackColor = SaveXMLBtn.BackColor = PreviewBtn.BackColor = OutputBtn.BackColor = TitleLab.BackColor = ExitBtn.BackColor = MinBtn.BackColor = Color.Transparent;
            MinBtn.Parent = MainImage;
            // After this reparenting, each control's Location is measured from MainImage's corner,
            // not the form's.
            NewXmlBtn.Parent = OpenFileBtn.Parent = SaveXMLBtn.Parent = PreviewBtn.Parent = OutputBtn.Parent = TitleLab.Parent = ExitBtn.Parent = MainImage;
        }
        /// <summary>
        /// 窗体就绪
        /// </summary>
        public void OnReady()
        {
        }
        //加载事件
        private void SlideDesignForm_Load(object sender, EventArgs e)
        {
            // The editor page is loaded only if it exists beside the executable. Without it,
            // Document stays null and the buttons that check for null do nothing.
            if (File.Exists(Application.StartupPath + "\\FlashResource\\SlideDesign.html"))
            {
                webBrowser1.Url = new Uri(Application.StartupPath + "\\FlashResource\\SlideDesign.html");
                // Lets the page's script reach this form's public methods.
                webBrowser1.ObjectForScripting = this;
            }

        }
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        private void MinBtn_Click(object sender, EventArgs e)
        {

            // The (bool) cast requires the script's isReady to return a boolean. Without a loaded
            // page there is no Document and nothing to resize.
            if (webBrowser1.Document != null && (bool)webBrowser1.Document.InvokeScript("isReady"))
            {
                // Passes a width of 200 and a height of 400 to the page's setEditAreaSize.
                SetEditAreaSize(200, 400);
            }

        }

        private void MinBtn_Load(object sender, EventArgs e)
        {

        }
        //加载xml文件方法
        public void OpenXmlFile()
        {
            // Meant to be called from the page's script, when the page's Document already exists.
            if ((bool)webBrowser1.Document.InvokeScript("isReady"))
            {
                // Copies the currently selected record out of the unmanaged memory
                // Fun.CustomInforSelected points to. Changes to this copy do not reach that
                // memory.
                Fun.CustomInfor cstinfo = (Fun.CustomInfor)Marshal.PtrToStructure(Fun.CustomInforSelected, typeof(Fun.CustomInfor));
                if (!cstinfo.DDD)
                {
                    if (File.Exists(cstinfo.XmlPath))
                    {
                        String xmlData = string.Empty;
                        XmlDocument doc = new XmlDocument();
                        // Loading through XmlDocument means a malformed file throws here, before
                        // anything reaches the page. Only the XML text (InnerXml) is passed to
                        // importConfig.
                        doc.Load(cstinfo.XmlPath);
                        xmlData = doc.InnerXml;
                        if (webBrowser1.Document != null)
                        {
                            webBrowser1.Document.InvokeScript("importConfig", new Object[] { xmlData });
                        }
                    }
                }
            }
        }
        //打开文件按钮
        private void OpenFileBtn_Click(object sender, EventArgs e)
        {
            // The file dialog opens before the page is checked, so a choice made while the page is
            // not ready is dropped.
            System.Windows.Forms.DialogResult result = OpenXMLFileDal.ShowDialog();
            if (webBrowser1.Document != null && (bool)webBrowser1.Document.InvokeScript("isReady") && result == System.Windows.Forms.DialogResult.OK)
            {
                String xmlData = string.Empty;
                XmlDocument doc = new XmlDocument();
                // Although the dialog allows several files, FileName gives only the first one
                // chosen, so only that file is imported.
                doc.Load(OpenXMLFileDal.FileName);
                xmlData = doc.InnerXml;
                if (webBrowser1.Document != null)
                {
                    webBrowser1.Document.InvokeScript("importConfig", new Object[] { xmlData });
                }
            }
        }

        private void OpenFileBtn_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Asks the page to resize its editing area to w by h; nothing happens while no page is
        /// loaded.
        /// </summary>
        private void SetEditAreaSize(int w, int h)
        {
            if (webBrowser1.Document != null)
            {
                webBrowser1.Document.InvokeScript("setEditAreaSize", new Object[] { w, h });
            }
        }
        //浏览器方法
        public void Browser()
        {
            // Public so the page's script can ask for a picture or Flash file; the chosen path
            // goes back to the page through setFilePath.
            System.Windows.Forms.DialogResult result = OpenFileDia.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK && webBrowser1.Document != null)
            {
                webBrowser1.Document.InvokeScript("setFilePath", new Object[] { OpenFileDia.FileName });
            }
        }
        private void newButton4_Click(object sender, EventArgs e)
        {
            // Saves to whatever name SaveXmlDia last held, without showing the dialog.
            string xml = (string)webBrowser1.Document.InvokeScript("exportConfig");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            doc.Save(SaveXmlDia.FileName);

        }
        //保存文件
        private void SaveXMLBtn_Click(object sender, EventArgs e)
        {
            // NewXmlBtn_Click also calls this handler, so the Save dialog can appear in the middle
            // of starting a new template.
            System.Windows.Forms.DialogResult result = SaveXmlDia.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK && webBrowser1.Document != null)
            {
                string xml = (string)webBrowser1.Document.InvokeScript("exportConfig");
                XmlDocument doc = new XmlDocument();
                // Re-parsing the exported text makes invalid XML throw before the file is written.
                // Save replaces any existing file with that name.
                doc.LoadXml(xml);
                doc.Save(SaveXmlDia.FileName);

            }
        }
        //预览按钮
        private void PreviewBtn_Click(object sender, EventArgs e)
        {
            if (webBrowser1.Document != null && (bool)webBrowser1.Document.InvokeScript("isReady"))
            {
                webBrowser1.Document.InvokeScript("preview");
            }
        }

        private void NewXmlBtn_Click(object sender, EventArgs e)
        {
            // The new template's size is asked first; Cancel leaves the editor as it is.
            NewTemplateForm newTemp = new NewTemplateForm();
            if (newTemp.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The size is stored before the page is checked, so it takes effect even when no page
            // is loaded, and a later export uses it.
            Twidth = newTemp.NewWidth;
            Theight = newTemp.NewHeight;
            // The page is asked whether its content changed only when it is ready. The save offer
            // comes before the content is cleared below.
            if (webBrowser1.Document != null && (bool)webBrowser1.Document.InvokeScript("isReady") && (bool)webBrowser1.Document.InvokeScript("isChanged"))
            {
                string str = MsgBoxQuXiao.QuXiaoShow("Question", "\r\n\r\n Would you like to save the modified template?", ShowMessage.MsgBtn.YesNo, ShowMessage.MsgPicBox.Question);
                if (str == "Yes")
                {
                    SaveXMLBtn_Click(SaveXMLBtn, EventArgs.Empty);
                }
            }
            if (webBrowser1.Document != null && (bool)webBrowser1.Document.InvokeScript("isReady"))
            {

                // Importing an empty configuration is how the page is cleared for a new template.
                string xmlData = "";
                webBrowser1.Document.InvokeScript("importConfig", new Object[] { xmlData });
                // Twidth and Theight are the size just asked.
                webBrowser1.Document.InvokeScript("setEditAreaSize", new Object[] { Twidth, Theight });
            }
        }
        //输出文件
        private void ExportBtn(object sender, EventArgs e)
        {
            // Stays green only when no page is loaded. Otherwise it becomes the saved template's
            // background colour, or LightGray if none is set.
            Color swfBackColor = System.Drawing.Color.Green;
            // The target is always the third template entry; the XML goes to its templetPath, and
            // the .swf goes to its templateShowPath.
            Fun.TemplateStruct playTemp = Fun.TemplateRList[2];
            string TmpName = string.Empty;
            // The name typed into OutTempForm becomes the base name of both the .xml and the .swf,
            // for example Name.xml and Name.swf.
            OutTempForm baocunmu = new OutTempForm(playTemp.templetPath + "\\");
            DialogResult dr = baocunmu.ShowDialog();
            if (dr == DialogResult.OK)
            {
                TmpName = baocunmu.FileNameBox.Text;
            }
            else
            {
                return;
            }
            string xmlname = (playTemp.templetPath + "\\");
            if (!Directory.Exists(xmlname))
            {

                Directory.CreateDirectory(xmlname);
            }
            savefilename = (xmlname + TmpName + ".xml");
            // Keeps the current selection so it can be restored after the export. The new struct
            // below temporarily takes its place for the conversion.
            OrPtr = Fun.CustomInforSelected;
            if (webBrowser1.Document != null)
            {
                // The page's current configuration is written to disk first; the record below is
                // then built from that saved file.
                string xml = (string)webBrowser1.Document.InvokeScript("exportConfig");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                doc.Save(savefilename);
                if (File.Exists(savefilename))
                {
                    Fun.CustomInfor cstinfo = new Fun.CustomInfor();
                    // CustomType is one more than the template's sortId.
                    cstinfo.CustomType = playTemp.sortId + 1;
                    cstinfo.CustomName = Path.GetFileNameWithoutExtension(savefilename);
                    cstinfo.CustomPath = savefilename;
                    cstinfo.ValueArr = new ArrayList();
                    // Mono keeps no object alive for the COM pointer the entry holds, so the list is held here.
                    GCHandle.Alloc(cstinfo.ValueArr);
                    cstinfo.DDD = false;
                    XmlDocument doc1 = new XmlDocument();
                    doc1.Load(savefilename);

                    // Expects a slideshow root with integer width and height attributes. If either
                    // is missing or not a number, Convert.ToInt32 throws.
                    XmlNode root = doc1.SelectSingleNode("/slideshow");
                    XmlElement rootml = (XmlElement)root;
                    rootml.GetAttribute("width");
                    // The sizes read here replace Twidth and Theight, which then set the .swf size
                    // below.
                    Twidth = cstinfo.UsetInfor.module_Width = Convert.ToInt32(rootml.GetAttribute("width"));
                    Theight = cstinfo.UsetInfor.module_Height = Convert.ToInt32(rootml.GetAttribute("height"));

                    XmlNodeList userList = root.ChildNodes;
                    Boolean isbkimg = false;
                    // Every child of slideshow is cast to XmlElement, so the exported XML must
                    // hold only element children there.
                    foreach (XmlNode user in userList)
                    {
                        XmlElement element = (XmlElement)user;
                        // Each loader child becomes one name/value entry in ValueArr, kept in file
                        // order.
                        if (user.Name == "loader")
                        {
                            Fun.TemplateValueStruct templstruct = new Fun.TemplateValueStruct();
                            templstruct.name = element.GetAttribute("name");
                            templstruct.value = element.GetAttribute("value");
                            cstinfo.ValueArr.Add(templstruct);
                            string tt0 = element.GetAttribute("name");

                        }
                        // Any child, not only a loader, whose name attribute is bgColor sets the
                        // background colour.
                        if (element.GetAttribute("name") == "bgColor")
                        {
                            string haxColetest = element.GetAttribute("value");

                            haxColetest = haxColetest.Replace("0x", "#");
                            // Short hex values get zeros after the '#' to make six digits. For
                            // example, "0xFF00" becomes "#FF00"; 6 - 5 + 1 gives 2 zeros, so the
                            // result is "#00FF00". "0x0" becomes "#000000".
                            if (haxColetest.Length < 7)
                            {
                                string lastStr = "";
                                for (int i = 0; i < (6 - haxColetest.Length + 1); i++)
                                {
                                    lastStr += "0";
                                }
                                haxColetest = haxColetest.Insert(1, lastStr);

                            }

                            cstinfo.UsetInfor.bgColor = ColorTranslator.FromHtml(haxColetest);
                            isbkimg = true;
                        }
                    }
                    // These playback and border defaults are fixed for every export and do not
                    // come from the XML.
                    cstinfo.UsetInfor.autoSlide = true;
                    cstinfo.UsetInfor.musicAutoPlay = true;
                    cstinfo.UsetInfor.musicPlayType = true;


                    if (!isbkimg)
                    {
                        cstinfo.UsetInfor.bgColor = Color.LightGray;
                    }
                    cstinfo.UsetInfor.bgAlpha = 80;
                    cstinfo.UsetInforD.repeat = true;
                    cstinfo.UsetInforD.selectedColor = System.Drawing.Color.Red;
                    cstinfo.UsetInforD.borderColor = System.Drawing.Color.Red;
                    swfBackColor = cstinfo.UsetInfor.bgColor;
                    // It is reached only through Fun.CustomInforSelected, and freed once the
                    // export has finished.
                    IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Fun.CustomInfor)));
                    Marshal.StructureToPtr(cstinfo, ptr, false);
                    Fun.CustomInforSelected = ptr;
                }
            }
            // A fresh SwfCombineArg replaces any earlier one, so values from a previous export do
            // not carry over.
            Fun.SwfcombineArgR = new PhotoSlip.Public.FunDLL.SwfCombineArg();
            Fun.SwfcombineArgR.TempFolder = SysUserSetInfo.AppDataPathStr + "temp\\";
            Fun.SwfcombineArgR.module_Width = Fun.SwfcombineArgR.swf_Width = Twidth;
            Fun.SwfcombineArgR.module_Height = Fun.SwfcombineArgR.swf_Height = Theight;
            Fun.SwfcombineArgR.swf_Frame = 30;
            // Rebuilding the colour from R, G and B alone gives a colour with no name, so ToHtml
            // returns "#RRGGBB". The '#' becomes "0x" and the text is read as base 16. LightGray,
            // for example, gives "#D3D3D3", which becomes 13882323.
            Fun.SwfcombineArgR.swf_backcolor = Convert.ToUInt32(ColorTranslator.ToHtml(Color.FromArgb(swfBackColor.R, swfBackColor.G, swfBackColor.B)).Replace("#", "0x"), 16);

            Fun.SwfcombineArgR.Dynamictime = -1;
            Fun.SwfcombineArgR.Is_ExpirationReminder = 0;
            Fun.SwfcombineArgR.Is_package = 1;
            Fun.SwfcombineArgR.Is_watermark = 0;
            Fun.SwfcombineArgR.waterlink = ReleaseInfo.ProductPage;
            Fun.SwfcombineArgR.watermarkFileName = SysUserSetInfo.ApPathStr + "watermark.jpg";
            Fun.SwfcombineArgR.tooltipFileName = SysUserSetInfo.ApPathStr + "watermark.jpg";

            string outdir = playTemp.templateShowPath + "\\";
            if (!Directory.Exists(outdir))
            {
                Directory.CreateDirectory(outdir);
            }
            Fun.SwfcombineArgR.outFileName = outdir + TmpName + ".swf";
            // The progress form's count is taken from Fun.TempFileInforList.
            FormShowProgress frm2 = new FormShowProgress("Converting", Fun.TempFileInforList.Count, true);

            // The converter arguments are copied into unmanaged memory for swfcombine. This block
            // stays allocated until the worker thread has been joined.
            IntPtr FrmPtr2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(PhotoSlip.Public.FunDLL.SwfCombineArg)));
            Marshal.StructureToPtr(Fun.SwfcombineArgR, FrmPtr2, false);
            Fun.LoadCount = 0;
            Fun.LoadFileName = "";
            System.Threading.ParameterizedThreadStart ParStart = new ParameterizedThreadStart(this.EntryPointConvert);
            System.Threading.Thread thread = new System.Threading.Thread(ParStart);



            IntPtr MainHandle = this.Handle;
            // Reading frm2.Handle here, on the UI thread, creates the progress window before the
            // worker starts, so the worker gets a real window handle to send its result to.
            AddHanleParams AddHanle = new AddHanleParams(frm2.Handle, FrmPtr2);
            thread.Start(AddHanle);
            // ShowDialog blocks the UI thread until the progress form closes, and its result
            // decides whether the export succeeded.
            DialogResult resint = frm2.ShowDialog();
            // Joining before FreeHGlobal makes sure swfcombine has stopped using the argument
            // block before it is freed.
            thread.Join();
            Marshal.FreeHGlobal(FrmPtr2);
            IntPtr exportPtr = Fun.CustomInforSelected;
            Fun.CustomInforSelected = OrPtr;
            // The pointers differ only when a new record was allocated above; the original
            // selection itself is never freed. DestroyStructure releases the record's marshalled
            // fields before the block is freed.
            if (exportPtr != OrPtr)
            {
                Marshal.DestroyStructure(exportPtr, typeof(Fun.CustomInfor));
                Marshal.FreeHGlobal(exportPtr);
            }
            if (resint == DialogResult.OK)
            {
                AddTempList();
                // If this form was opened with ShowDialog, setting DialogResult closes it and
                // reports success to the caller.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // On failure or cancel, the XML saved earlier is removed, so no template is left
                // without its .swf.
                if (File.Exists(savefilename))
                {
                    File.Delete(savefilename);
                }
                MsgBox.Show("Error", "\r\n\r\n\r\n Conversion failed.", ShowMessage.MsgBtn.Confirm, ShowMessage.MsgPicBox.Error);
            }

        }
        //转换函数
        public void EntryPointConvert(object obj)
        {
            // Runs on the worker thread started by ExportBtn, so it talks to the progress window
            // only through the handle it was given.
            AddHanleParams getPar = (AddHanleParams)obj;
            // Gets the same savefilename that ExportBtn set before starting the thread.
            PhotoSlip.converter.ConverterSwf mencode = new PhotoSlip.converter.ConverterSwf(getPar.MainFrmP, getPar.IsPreview, savefilename);
            if (getPar.IsPreview)
            {

                PhotoSlip.Public.FunDLL.SendMessage(getPar.MainFrmP, 1130, 0, IntPtr.Zero);



            }
            else
            {
                // A return value of 0 is reported to the progress window as wParam 0, and anything
                // else as wParam 1, both with message 1130.
                int Result = PhotoSlip.Public.FunDLL.swfcombine(getPar.FinishFrmP);
                if (Result == 0)
                {
                    PhotoSlip.Public.FunDLL.SendMessage(getPar.MainFrmP, 1130, 0, IntPtr.Zero);
                }
                else
                {
                    PhotoSlip.Public.FunDLL.SendMessage(getPar.MainFrmP, 1130, 1, IntPtr.Zero);
                }

            }
        }
        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the mouse and sending the system move command lets the user drag this
                // borderless window by its background image.
                UConut.ReleaseCapture();
                UConut.SendMessage(Handle, UConut.WM_SYSCOMMAND, UConut.SC_MOVE + UConut.HTCAPTION, 0);

            }
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MinBtn_Click_1(object sender, EventArgs e)
        {
            // The window is made invisible before minimizing, and the fade-in through DefWndProc
            // and StartTimer brings it back when it is restored.
            Opacity = 0.0;
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Scans the third template's templateShowPath for .swf files that are not yet listed. For
        /// each one with a matching XML file, it adds a record in unmanaged memory to
        /// Fun.CustomDictList, and that memory stays referenced by the list.
        /// </summary>
        private void AddTempList()
        {
            string TempPath = string.Empty;

            Fun.TemplateStruct playTemp = Fun.TemplateRList[2];
            TempPath = playTemp.templateShowPath;
            string folderName = Path.GetFileName(TempPath);
            foreach (string dir in Directory.GetFiles(TempPath))
            {
                // IsList matches by file name without extension, so a file whose name is already
                // listed is skipped whatever its extension.
                if (!IsList(Path.GetFileNameWithoutExtension(dir)))
                {
                    // This is an exact, case-sensitive string comparison, so a file ending in
                    // ".SWF" is not picked up.
                    if (Path.GetExtension(dir) == ".swf")
                    {
                        if (File.Exists(dir))
                        {
                            Fun.CustomInfor cstinfo = new Fun.CustomInfor();
                            cstinfo.CustomType = playTemp.sortId + 1;
                            cstinfo.CustomName = Path.GetFileNameWithoutExtension(dir);
                            cstinfo.CustomPath = dir;
                            cstinfo.ValueArr = new ArrayList();
                            // Mono keeps no object alive for the COM pointer the entry holds, so the list is held here.
                            GCHandle.Alloc(cstinfo.ValueArr);
                            // DDD is true only when the show folder's own name is exactly "3D".
                            if (folderName != "3D")
                            {
                                cstinfo.DDD = false;
                            }
                            else
                            {
                                cstinfo.DDD = true;
                            }
                            XmlDocument doc = new XmlDocument();
                            string path = string.Empty;
                            // Custom templates keep their XML in templetPath itself. The others
                            // look under the application's FlashResource folder, where templetPath
                            // is appended straight after "FlashResource" and so must begin with a
                            // separator.
                            if (playTemp.templetTypeName == "Custom")
                            {
                                path = playTemp.templetPath + "\\" + Path.GetFileNameWithoutExtension(dir) + ".xml";
                            }
                            else
                            {
                                path = SysUserSetInfo.ApPathStr + "FlashResource" + playTemp.templetPath + "\\" + Path.GetFileNameWithoutExtension(dir) + ".xml";
                            }
                            if (File.Exists(path))
                            {
                                cstinfo.XmlPath = path;
                                doc.Load(path);

                                XmlNode root = doc.SelectSingleNode("/slideshow");
                                XmlElement rootml = (XmlElement)root;
                                rootml.GetAttribute("width");
                                cstinfo.UsetInfor.module_Width = Convert.ToInt32(rootml.GetAttribute("width"));
                                cstinfo.UsetInfor.module_Height = Convert.ToInt32(rootml.GetAttribute("height"));
                                XmlNodeList userList = root.ChildNodes;
                                Boolean isbkimg = false;
                                // Same parsing as in ExportBtn, with the same padding of short
                                // bgColor values.
                                foreach (XmlNode user in userList)
                                {
                                    XmlElement element = (XmlElement)user;
                                    if (user.Name == "loader")
                                    {
                                        Fun.TemplateValueStruct templstruct = new Fun.TemplateValueStruct();
                                        templstruct.name = element.GetAttribute("name");
                                        templstruct.value = element.GetAttribute("value");
                                        cstinfo.ValueArr.Add(templstruct);
                                        string tt0 = element.GetAttribute("name");

                                    }
                                    if (element.GetAttribute("name") == "bgColor")
                                    {
                                        string haxColetest = element.GetAttribute("value");

                                        haxColetest = haxColetest.Replace("0x", "#");
                                        if (haxColetest.Length < 7)
                                        {
                                            string lastStr = "";
                                            for (int i = 0; i < (6 - haxColetest.Length + 1); i++)
                                            {
                                                lastStr += "0";
                                            }
                                            haxColetest = haxColetest.Insert(1, lastStr);

                                        }

                                        cstinfo.UsetInfor.bgColor = ColorTranslator.FromHtml(haxColetest);
                                        isbkimg = true;
                                    }
                                    // These defaults are set once per child node, so a slideshow
                                    // with no children never gets them.
                                    cstinfo.UsetInfor.autoSlide = true;
                                    cstinfo.UsetInfor.musicAutoPlay = true;
                                    cstinfo.UsetInfor.musicPlayType = true;


                                    // LightGray is set while no bgColor child has been seen yet,
                                    // and a later bgColor child overwrites it. Once bgColor has
                                    // been found, this branch is skipped for the remaining
                                    // children.
                                    if (!isbkimg)
                                    {
                                        cstinfo.UsetInfor.bgColor = Color.LightGray;
                                    }
                                    cstinfo.UsetInfor.bgAlpha = 80;
                                    cstinfo.UsetInforD.repeat = true;
                                    // Records added here get White selection and border colours,
                                    // while the export record uses Red.
                                    cstinfo.UsetInforD.selectedColor = System.Drawing.Color.White;
                                    cstinfo.UsetInforD.borderColor = System.Drawing.Color.White;

                                }
                                // Only swf files that have a matching XML reach the list.
                                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Fun.CustomInfor)));
                                Marshal.StructureToPtr(cstinfo, ptr, false);
                                Fun.CustomDictList.Add(ptr);

                            }

                        }
                    }
                }

            }
        }
        /// <summary>
        /// Copies each listed record out of unmanaged memory and compares only those whose
        /// CustomType is 3. It returns true on the first one with the same CustomName, and false
        /// for an empty list.
        /// </summary>
        private bool IsList(string p)
        {
            foreach (IntPtr ptr in Fun.CustomDictList)
            {
                Fun.CustomInfor cstinfo = (Fun.CustomInfor)Marshal.PtrToStructure(ptr, typeof(Fun.CustomInfor));
                if (cstinfo.CustomType == 3)
                {
                    if (cstinfo.CustomName == p)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void SlideDesignForm_Shown(object sender, EventArgs e)
        {

        }
    }
}
