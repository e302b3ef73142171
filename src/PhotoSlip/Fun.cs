/*
 * Static helpers for a WinForms app that size and shape forms from skin files, translate control
 * text from language files, delete and copy folder trees, hash files and copy strings to unmanaged
 * memory. Form sizing runs SetRangFrm, which calls GetFrmSize; GetFrmSize loads the skin XML and
 * image and crops the image through KiCut, and SetRangFrm then clips the window with CarentRgn.
 * Translation starts at ChangLang, which walks the form's controls and Panel children recursively
 * and hands each leaf control to FillLangInfo. The public static lists, pointers and structs are
 * shared state that the whole program reads and writes through this class.
 */
using System;
using System.Collections.Generic;
using PhotoSlip.Public;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections;
using PhotoSlip.CustContrls;
using System.Web;
using System.Security.Cryptography;

namespace PhotoSlip
{
    /// <summary>
    /// A static-only holder: nothing here uses instance state, so every member is reached through
    /// the class name.
    /// </summary>
    class Fun
    {

        // 所有的文件夹表中的文件、图片、视频我都要再获取一个信息并保存到结构表中
        public static IntPtr TempInforObjP = IntPtr.Zero;

        // 结构体，记录文件夹里边的个人信息记录
        public static List<fileInfo> FileInforList = new List<fileInfo>();

        public static List<fileInfo> TempFileInforList = new List<fileInfo>();

        // 记录用户资源目录中音乐文件的数据
        public static List<fileInfo> MusicFileInforList = new List<fileInfo>();

        public static Dictionary<string, string> TranDictList= new Dictionary<string, string>(); 

        public static PhotoSlip.Public.FunDLL.SwfCombineArg SwfcombineArgR;

        // 模板的结构体链表
        public static List<TemplateStruct> TemplateRList = new List<TemplateStruct>();

        public static int LoadCount = 0;
        public static string LoadFileName = "";

        // 设置窗体的大小
        private static Bitmap TempBmp;
        /// <summary>
        /// The skin bitmap is only used as proof that the image could be cut: the size is applied
        /// only when both dimensions are between 1 and 1999 and a bitmap came back, and the bitmap
        /// is then disposed. With Rang true, which is the default, the window is clipped to its
        /// current size whether or not the skin size was applied.
        /// </summary>
        public static void SetRangFrm(Form sender,bool Rang = true)
        {
            int FrmWidth, FrmHeight;
            // Writes into the shared static TempBmp field, so two calls at once would overwrite
            // each other's bitmap.
            GetFrmSize(out FrmWidth, out FrmHeight, sender.Name, out TempBmp);
            if (FrmWidth != 0 && FrmHeight != 0 && FrmWidth < 2000 && FrmHeight < 2000 && TempBmp != null)
            {
                sender.MaximumSize = new Size(FrmWidth, FrmHeight);
                sender.Size = new Size(FrmWidth, FrmHeight);
                // CenterScreen and Normal are set together with the size so the form opens at the
                // skin size instead of maximised or at a remembered position.
                sender.StartPosition = FormStartPosition.CenterScreen;
                sender.WindowState = FormWindowState.Normal;
                TempBmp.Dispose();
            }
            if (Rang)
            {
                CarentRgn(sender);
            }
        }

        /// <summary>
        /// Builds a 16-point polygon that bevels each corner by 4 pixels, through a midpoint 2
        /// pixels in on each axis. For a 300x200 form the top edge runs from (4,0) to (296,0) and
        /// the right edge from (300,4) to (300,196). Each midpoint is added twice, which leaves the
        /// outline unchanged. The region is computed from the size at call time, so it must be
        /// recomputed after any resize.
        /// </summary>
        public static void CarentRgn(Form sender)
        {
            List<Point> mainFrmList = new List<Point>();
            int x = sender.Width;
            int y = sender.Height;

            mainFrmList.Add(new Point(0, 4));
            mainFrmList.Add(new Point(2, 2));
            mainFrmList.Add(new Point(2, 2));
            mainFrmList.Add(new Point(4, 0));

            mainFrmList.Add(new Point(x - 4, 0));
            mainFrmList.Add(new Point(x - 2, 2));
            mainFrmList.Add(new Point(x - 2, 2));
            mainFrmList.Add(new Point(x, 4));

            mainFrmList.Add(new Point(x, y - 4));
            mainFrmList.Add(new Point(x - 2, y - 2));
            mainFrmList.Add(new Point(x - 2, y - 2));
            mainFrmList.Add(new Point(x - 4, y));

            mainFrmList.Add(new Point(4, y));
            mainFrmList.Add(new Point(2, y - 2));
            mainFrmList.Add(new Point(2, y - 2));
            mainFrmList.Add(new Point(0, y - 4));

            Point[] tmpList = mainFrmList.ToArray();
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddPolygon(tmpList);
            sender.Region = new Region(gp);
        }

        /// <summary>
        /// Returns zeros and a null bitmap unless both skins\default\&lt;form name&gt;.xml and .png
        /// exist under the startup folder. The XML must contain a /Skin/Item element whose FrmWidth
        /// and FrmHeight attributes parse as integers, or the load throws.
        /// </summary>
        public static void GetFrmSize(out int FrmWidth, out int FrmHeight,string CurrFrmName,out Bitmap TempBmp)
        {
            FrmWidth = 0;
            FrmHeight = 0;
            TempBmp = null;
            string iniFilePath = Application.StartupPath + "\\skins\\default\\" + CurrFrmName + ".xml";
            string imgFilePath = Application.StartupPath + "\\skins\\default\\" + CurrFrmName + ".png";
            if (!File.Exists(iniFilePath) || !File.Exists(imgFilePath))
            {
                return;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(iniFilePath);
            XmlNode node1 = xmlDoc.SelectSingleNode("/Skin/Item");
            XmlElement element = (XmlElement)node1;
            FrmWidth=Convert.ToInt32(element.GetAttribute("FrmWidth"));
            FrmHeight = Convert.ToInt32(element.GetAttribute("FrmHeight"));

            Bitmap tempSrcImge = new Bitmap(imgFilePath);
            // Only the top-left FrmWidth x FrmHeight block of the PNG is kept; KiCut shrinks it
            // when the image is smaller.
            KiCut(out TempBmp, tempSrcImge, 0, 0, FrmWidth, FrmHeight);
            tempSrcImge.Dispose();
            // The top-left pixel is the key colour: every pixel of that colour becomes
            // transparent. If KiCut returned null, TempBmp stays null.
            if (TempBmp != null)
            {
                TempBmp.MakeTransparent(TempBmp.GetPixel(0, 0));
            }
        }

        /// <summary>
        /// Crops a rectangle out of b into a new bitmap with the same pixel format, or yields null.
        /// A start point outside the image gives null, and a width or height that runs past the
        /// edge is trimmed. For example, an 800x600 image cut from (0,0) at 1000x500 gives an
        /// 800x500 result. A zero or negative size makes the Bitmap constructor throw, which the
        /// catch turns into null.
        /// </summary>
        public static void KiCut(out Bitmap TempBmp, Bitmap b, int StartX, int StartY, int iWidth, int iHeight)
        {
            if(b==null)
            {
                TempBmp = null;
                return;
            }
 
            int w = b.Width;
            int h = b.Height;
            if (StartX >= w || StartY >= h)
            {
                TempBmp = null;
                return;
            }
 
            if (StartX + iWidth > w)
            {
                iWidth = w - StartX;
            }
            if (StartY + iHeight > h)
            {
                iHeight = h - StartY;
            }
 
            try
            {
                TempBmp = new Bitmap(iWidth, iHeight, b.PixelFormat);
                Graphics g = Graphics.FromImage(TempBmp);
                // Source and destination rectangles are the same size, so pixels are copied 1:1
                // with no scaling.
                g.DrawImage(b, new Rectangle(0, 0, iWidth, iHeight), new Rectangle(StartX, StartY, iWidth, iHeight), GraphicsUnit.Pixel);
                g.Dispose();
            }
            catch
            {
                TempBmp = null;
            }
        }

        // 修改所有控件上显示的语言文字
        public static void ChangLang(Form SelFrm, string LanguageNameStr = "")
        {
            if (LanguageNameStr == "")
            {
                LanguageNameStr = "en_us";
            }
            StringList langList = new StringList();
            if (!File.Exists(Application.StartupPath + "\\Lang\\" + LanguageNameStr + ".lan"))
                return;
            langList.LoadFromFile(Application.StartupPath + "\\Lang\\" + LanguageNameStr + ".lan");

            for (int i = 0; i < SelFrm.Controls.Count; i++)
            {
                // A Panel is only a container: its own text is never looked up, only that of its
                // children.
                if (SelFrm.Controls[i] is System.Windows.Forms.Panel)
                {
                    ChangControl(SelFrm,SelFrm.Controls[i], langList);
                }
                else
                {
                    FillLangInfo(SelFrm,SelFrm.Controls[i], langList);
                }
            }
        }

        /// <summary>
        /// Recurses only through Panel children, so controls inside other container types at this
        /// level are passed to FillLangInfo themselves but their children are not visited.
        /// </summary>
        private static void ChangControl(Form SelFrm,System.Windows.Forms.Control control, StringList langList)
        {
            for (int i = 0; i < control.Controls.Count; i++)
            {
                if (control.Controls[i] is System.Windows.Forms.Panel)
                {
                    ChangControl(SelFrm,control.Controls[i], langList);
                }
                else
                {
                    FillLangInfo(SelFrm,control.Controls[i], langList);
                }
            }
        }

        /// <summary>
        /// Builds keys of the form &lt;form name&gt;.&lt;control name&gt;.&lt;property&gt;, for
        /// example MainFrm.btnOk.Caption. The type tests are separate ifs, not else-ifs, so a
        /// control that matches more than one listed type is updated by each matching block.
        /// </summary>
        private static void FillLangInfo(Form SelFrm,System.Windows.Forms.Control control, StringList langList)
        {
            string keyNameStr = SelFrm.Name + "." + control.Name + ".";
            if (control is System.Windows.Forms.Label)
            {
                string indexStr = keyNameStr + "Caption";
                int tempInt = langList.IndexOf(indexStr);
                if (langList.IndexOf(indexStr) >= 0)
                {
                    System.Windows.Forms.Label tempLabel = (System.Windows.Forms.Label)control;
                    tempLabel.Text = langList.GetValue(indexStr);
                }
            }
            if (control is System.Windows.Forms.CheckBox)
            {
                string indexStr = keyNameStr + "Caption";
                if (langList.IndexOf(indexStr) >= 0)
                {
                    System.Windows.Forms.CheckBox tempCheck = (System.Windows.Forms.CheckBox)control;
                    tempCheck.Text = langList.GetValue(indexStr);
                }
            }
            if (control is XuImageButton)
            {
                string indexStr = keyNameStr + "Caption";
                if (langList.IndexOf(indexStr) >= 0)
                {
                    XuImageButton tempTutlebarBtn = (XuImageButton)control;
                    tempTutlebarBtn.Caption = langList.GetValue(indexStr);
                }
                // XuImageButton also takes a tooltip from the key ending in SetTip, which is
                // looked up independently of Caption.
                indexStr = keyNameStr + "SetTip";
                if (langList.IndexOf(indexStr) >= 0)
                {
                    XuImageButton tempTutlebarBtn = (XuImageButton)control;
                    tempTutlebarBtn.SetTip = langList.GetValue(indexStr);
                }
            }
            // The three blocks from here on assign whatever GetValue returns for the Caption key
            // without the IndexOf check used in the blocks above.
            if (control is NewCheckButton)
            {
                string indexStr = keyNameStr + "Caption";
                NewCheckButton tempCheckBtn = (NewCheckButton)control;
                tempCheckBtn.Text = langList.GetValue(indexStr);
            }
            if (control is NewRadioButton)
            {
                string indexStr = keyNameStr + "Caption";
                NewRadioButton tempCheckBtn = (NewRadioButton)control;
                tempCheckBtn.Text = langList.GetValue(indexStr);
            }
            if (control is NewButton)
            {
                string indexStr = keyNameStr + "Caption";
                NewButton tempTutlebarBtn = (NewButton)control;
                tempTutlebarBtn.Text = langList.GetValue(indexStr);
            }
        }

        /// <summary>
        /// The caller names the type as a string, and the matching case casts sender to that type.
        /// A string that does not match sender's real type throws InvalidCastException, and an
        /// unlisted name gives an empty ControlName.
        /// </summary>
        public static void getControlInfo(string SenderType, object sender, out string ControlName)
        {
            switch (SenderType)
            {
                case "Button":
                    Button CurrButton = (Button)sender;
                    ControlName = CurrButton.Name;
                    break;
                case "Label":
                    Label CurrLabel = (Label)sender;
                    ControlName = CurrLabel.Name;
                    break;
                case "TextBox":
                    TextBox CurrTxtBox = (TextBox)sender;
                    ControlName = CurrTxtBox.Name;
                    break;
                case "PictureBox":
                    PictureBox CurrPicBox = (PictureBox)sender;
                    ControlName = CurrPicBox.Name;
                    break;
                case "ComboBox":
                    ComboBox CurrComboBox = (ComboBox)sender;
                    ControlName = CurrComboBox.Name;
                    break;
                case "GroupBox":
                    GroupBox CurrGroupBox = (GroupBox)sender;
                    ControlName = CurrGroupBox.Name;
                    break;
                case "Panel":
                    Panel CurrPanel = (Panel)sender;
                    ControlName = CurrPanel.Name;
                    break;
                case "CheckBox":
                    CheckBox CurrCheckBox = (CheckBox)sender;
                    ControlName = CurrCheckBox.Name;
                    break;
                case "RadioButton":
                    RadioButton CurrRadioButton = (RadioButton)sender;
                    ControlName = CurrRadioButton.Name;
                    break;
                case "TrackBar":
                    TrackBar CurrTrackBar = (TrackBar)sender;
                    ControlName = CurrTrackBar.Name;
                    break;
                case "LinkLabel":
                    LinkLabel CurrLinkLbl = (LinkLabel)sender;
                    ControlName = CurrLinkLbl.Name;
                    break;
                default:
                    ControlName = string.Empty;
                    break;
            }
        }

        // 模版转换为新的结构
        public struct TemplateStruct
        {
            public string templetTypeName;// 模版类别的名字
            public string templateShowPath;// 模版示例的文件路径
            public string templetPath;// 模版的配置文件数据
            public string controlPath;// 模版控制文件xml的数据
            public string resourceLibPath;// 模版资源库的数据
            public string htmPath;// 模版htm文件的路径
            public int sortId;// 该模版的排序用的ID
        }

        /// 自定义模版控制的一些路径
        public struct CustomInfor
        {
            public int CustomType;// 值为0时，加载的是swf文件；值为1时，加载的目录下的swf文件；值为2时，加载的是目录下的模版类型文件
            public string CustomName;// 加载的文件或者文件夹的名字，显示在UI界面上
            public string CustomPath;// 当前操作的文件或文件夹的目录
            public string XmlPath;// 对应的模版的配置目录
            public UserSetInfor UsetInfor;
            public UserSetInforD UsetInforD;
            public UserSetInforDD UsetInforDD;
            public bool DDD;// 是否是加载的DDD模版
            /// <summary>
            /// When the struct is marshaled, the ArrayList crosses as a COM IUnknown interface
            /// pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.IUnknown)]
            public ArrayList ValueArr;// 用于存储模版上修改的节点信息
        }
        /// <summary>
        /// Holds unmanaged pointers, so the owner of each entry is responsible for freeing what it
        /// points to.
        /// </summary>
        public static List<IntPtr> CustomDictList = new List<IntPtr>(); // 保存用户自定义模版路径的连接表

        // 模版配置文件xml中节点的setting内容的结构
        public struct TemplateValueStruct
        {
            public string name;// 模版参数名称
            public string value;// 模版参数值
        }

        public static IntPtr CustomInforSelected = IntPtr.Zero;// 当前选中的模版调用（或自定义）信息

        public struct UserSetInfor
        {
            public bool autoSlide;
            public bool musicAutoPlay;
            public bool musicPlayType;
            public Color bgColor;
            public int bgAlpha;
            public int module_Width;
            public int module_Height;
        }

        public struct UserSetInforD
        {
            public bool repeat;
            public Color borderColor;
            public Color selectedColor;
            public string value;
        }

        public struct UserSetInforDD
        {
            public bgViewStruct bgView;
            public thumbViewStruct thumbView;
            public slideViewStruct slideView;
            public ctrolViewStruct ctrolView;
            public decorationStruct decoration;
        }

        public struct bgViewStruct
        {
            public int alpha;
            public string bgStyle;
            public int depth;
            public string value;
        }

        public struct thumbViewStruct
        {
            public int X;
            public int Y;
            public int depth;
            public string value;
        }

        public struct slideViewStruct
        {
            public int X;
            public int Y;
            public int depth;
            public string value;
        }

        public struct ctrolViewStruct
        {
            public int X;
            public int Y;
            public int depth;
            public string value;
        }

        public struct decorationStruct
        {
            public int X;
            public int Y;
            public int depth;
            public string value;
        }

        /// <summary>
        /// Deletes a directory tree bottom-up: files first, with their attributes reset to Normal
        /// so read-only files can be removed, then each subdirectory through recursion, and last
        /// the directory itself, which by then is empty. A path that does not exist is a no-op.
        /// </summary>
        public static void DeleteFolder(string deleteDirectory)
        {
            if (Directory.Exists(deleteDirectory))
            {
                foreach (string RemoveFileStr in Directory.GetFileSystemEntries(deleteDirectory))
                {
                    if (File.Exists(RemoveFileStr))
                    {
                        File.SetAttributes(RemoveFileStr, FileAttributes.Normal);
                        File.Delete(RemoveFileStr);
                    }
                    else
                    {
                        DeleteFolder(RemoveFileStr);
                    }
                }
                Directory.Delete(deleteDirectory);
            }
        }

        /// <summary>
        /// 将字符串转化成IntPtr指针,用完后请用Marshal.FreeHGlobal释放
        /// </summary>
        /// <param name="str">需要转化的字符串</param>
        /// <returns>转化成功的IntPtr指针</returns>
        public static IntPtr GetStringPtr(string str)
        {
            // The value set here is replaced on the next line; the result is the unmanaged block
            // allocated by StringToHGlobalAnsi, which holds an ANSI, null-terminated copy of the
            // string.
            IntPtr valuePtr = new IntPtr(Marshal.SizeOf(typeof(char)));
            valuePtr = Marshal.StringToHGlobalAnsi(str);

            return valuePtr;
        }

        // 复制文件夹
        public static void CopyDirectory(string srcdir, string desdir)
        {
            string folderName = srcdir.Substring(srcdir.LastIndexOf("\\") + 1);
            string desfolderdir = desdir + "\\" + folderName;
            if (desdir.LastIndexOf("\\") == (desdir.Length - 1))
            {
                desfolderdir = desdir + folderName;
            }
            string[] filenames = Directory.GetFileSystemEntries(srcdir);

            foreach (string file in filenames)// 遍历所有的文件和目录
            {
                if (Directory.Exists(file))// 先当作目录处理如果存在这个目录就递归Copy该目录下面的文件
                {
                    string currentdir = desfolderdir + "\\" + file.Substring(file.LastIndexOf("\\") + 1);
                    if (!Directory.Exists(currentdir))
                        Directory.CreateDirectory(currentdir);

                    // The recursion passes desfolderdir as the new parent, so each subdirectory
                    // lands inside the folder just created for it.
                    CopyDirectory(file, desfolderdir);
                }
                else// 否则直接copy文件
                {
                    // 无条件，重新拷贝
                    string srcfileName = file.Substring(file.LastIndexOf("\\") + 1);
                    srcfileName = desfolderdir + "\\" + srcfileName;

                    if (!Directory.Exists(desfolderdir))
                    {
                        Directory.CreateDirectory(desfolderdir);
                    }
                    // A file that already exists at the target is overwritten.
                    File.Copy(file, srcfileName, true);
                }
            }
        }

        // 得到当前文件的MD5值
        public static string GetMD5(string fileName)
        {
            string result = string.Empty;
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                MD5 md5 = MD5.Create();

                byte[] bt = md5.ComputeHash(fs);

                result = BitConverter.ToString(bt);

            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// FramArr and FramArrvalue are parallel arrays: the label at index i describes the
        /// frame-rate value at the same index, so both must be changed together.
        /// </summary>
        public static string[] FramArr = new string[] { "30 FPS" };
        public static int[] FramArrvalue = new int[] { 30 };
    }
}
