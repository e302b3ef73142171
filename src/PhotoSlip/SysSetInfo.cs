/*
 * Keeps the application's settings in one static TSysSetInfo value, SysUserSetInfo, and moves it
 * between memory, disk and the install folders. LoadLangType and LoadSkinType fill its language
 * and skin arrays by scanning the lang and skins folders under ApPathStr. SaveSteup and LoadSteup
 * write and read the whole struct as XML at UserSteFilePath through DataContractSerializer. A
 * successful LoadSteup replaces every field, including ApPathStr and the arrays, so paths or lists
 * set before it are lost. getProductInfoBy copies elements of an XML resource into static members
 * of ReleaseInfo.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Resources;


using System.Drawing;

namespace PhotoSlip
{
    class SysSetInfo
    {
        /// <summary>
        /// A mutable struct held in a static field, so writes such as
        /// SysUserSetInfo.Options.ShowPathOverConvert change the shared value, while copying it
        /// into a local gives an independent copy.
        /// </summary>
        public static TSysSetInfo SysUserSetInfo = new TSysSetInfo();
        /// <summary>
        /// Empty until the caller sets it; File.Exists on an empty path is false, so LoadSteup then
        /// takes its default branch.
        /// </summary>
        public static string UserSteFilePath = string.Empty;

       
       
        /// <summary>
        /// Marked serializable so the settings file can store these options as part of
        /// TSysSetInfo.Options.
        /// </summary>
        [Serializable]
        public struct TOptionInfo
        {
            public string SkinStr;
            public string LangStr;
            public bool AutoUpdate;
            public string SnapShotDir;
            public string PicFormat;
            public bool ShowPreview;
            public bool ShowPathOverConvert;
            public string LastSelComName;
           
        }

        [Serializable]
        public struct TSysSetInfo
        {
            public TOptionInfo Options;
            public string ApPathStr;
            public string AppDataPathStr;
            /// <summary>
            /// LangArr, LangArrCaption and SinkArrCaption are filled by LoadLangType at matching
            /// indexes, one per language file.
            /// </summary>
            public string[] LangArr;
            public string[] LangArrCaption;
            /// <summary>
            /// Filled by LoadSkinType with one entry per skin folder, so its length need not match
            /// SinkArrCaption, which is sized by the language count.
            /// </summary>
            public string[] SinkArr;
            public string[] SinkArrCaption;
 
            public bool SetApptyToAll;
            public string PreviewImagePath;
            public string PreviewEffectPath;
            public string TempThumImagePath;
            public string TempBigImagePath;
            public string OutPutPath;
            public bool PublishSwf;
            public bool PublishHtml;
            public System.Drawing.Color BackColor;
            public int FrameRate;
            public bool GeometricSize;

        }

        //////////////////////////////////
       /// <summary>
       ///     向枚举类型加载语言包
       /// </summary>
        internal static void LoadLangType()
        {
            // Plain concatenation, so ApPathStr must already end with a path separator for this to
            // name a folder inside it.
            string strLangPath = (SysUserSetInfo.ApPathStr + "lang");
            if (!Directory.Exists(strLangPath))
            {
                // Without a lang folder the three arrays keep whatever values they already had.
                return;
            }
            DirectoryInfo thisDir = new DirectoryInfo(strLangPath);
            FileInfo[] fileArr = thisDir.GetFiles();
            int count = 0;

            ///////分析.Lan文件，遍历得到个数

            foreach (FileInfo thisFile in fileArr)
            {
                // The == comparison is case-sensitive, so only files ending exactly in .Lan are
                // counted.
                if (Path.GetExtension(thisFile.ToString()) == ".Lan")
                {
                    count++;
                }
            }


            // The first pass counted matches so these arrays have exact sizes; for three .Lan
            // files each has length 3, and with none they are empty.
            SysUserSetInfo.LangArr = new string[count];
            SysUserSetInfo.LangArrCaption = new string[count];
            SysUserSetInfo.SinkArrCaption = new string[count];
            
            // Reused as the write index; the second loop applies the same filter, so index n in
            // all three arrays refers to the same file.
            count = 0;

            string strName;
            StringList sXML;
            foreach (FileInfo thisFile in fileArr)
            {
                ///创建两个字符数组，一个用来装每一个语言包的名字（如fr,en)
                ///一个用在语言菜单中显示的(如：English,chinies_zh
                ///然后用情两个字符数组来装值
                if (Path.GetExtension(thisFile.ToString()) == ".Lan")
                {
                    strName = Path.GetFileName(thisFile.ToString());
                    SysUserSetInfo.LangArr[count] = Path.GetFileNameWithoutExtension(thisFile.ToString());
                    sXML = new StringList();
                    sXML.LoadFromFile(SysUserSetInfo.ApPathStr + "\\Lang\\" + strName);
                    // The file's LangName value becomes the menu caption and its SkinName_Default
                    // value goes into SinkArrCaption at the same index.
                    SysUserSetInfo.LangArrCaption[count] = sXML.GetValue("LangName"); ;
                    SysUserSetInfo.SinkArrCaption[count] = sXML.GetValue("SkinName_Default");
                  
                    sXML.Dispose();
                    count++;
                }
            }

        }

        /// <summary>
        ///     向枚举类型加载皮肤设置
        /// </summary>
        internal static void LoadSkinType()
        {
            string strSinkPath = (SysUserSetInfo.ApPathStr + "skins");
            if (!Directory.Exists(strSinkPath))
            {
                return;
            }
            DirectoryInfo thisDir = new DirectoryInfo(strSinkPath);
            // Only subfolders count as skins; loose files in the folder are ignored.
            DirectoryInfo[] fodArr = thisDir.GetDirectories();
            if (fodArr.Length <= 0)
            {
                // Application.Exit asks the message loops to close and then returns, so the method
                // continues and sets SinkArr to an empty array.
                Application.Exit();
            }
            SysUserSetInfo.SinkArr = new string[fodArr.Length];
            int count = 0;

            foreach (DirectoryInfo thisFile in fodArr)
            {
                // Each skin is recorded by its folder name, in the order GetDirectories returns
                // them.
                SysUserSetInfo.SinkArr[count] = thisFile.Name;
                count++;
            }
        }
        /// <summary>
        ///   保存设置
        /// </summary>
        internal static void SaveSteup()
        {
            DataContractSerializer bf = new DataContractSerializer(typeof(TSysSetInfo));
            // Creates the data folder before the file is opened, since the FileStream cannot
            // create missing folders.
            if (!(Directory.Exists(SysUserSetInfo.AppDataPathStr)))
            {
                Directory.CreateDirectory(SysUserSetInfo.AppDataPathStr);
            }
            // FileMode.Create overwrites any earlier settings file, and FileShare.None keeps other
            // opens out while it is written.
            Stream fsOut = new FileStream(UserSteFilePath, FileMode.Create,
            FileAccess.Write, FileShare.None);
            bf.WriteObject(fsOut, SysUserSetInfo);
            fsOut.Close();
        }
        /// <summary>
        ///  加载设置
        /// </summary>
        internal static void LoadSteup()
        {

            // With no settings file the current values stay and only ShowPathOverConvert is turned
            // on.
            if (File.Exists(UserSteFilePath))
            {
                DataContractSerializer bf = new DataContractSerializer(typeof(TSysSetInfo));
                Stream fsIn = new FileStream(UserSteFilePath,FileMode.Open, 
                FileAccess.Read, FileShare.Read);
                try
                {
                    TSysSetInfo result = (TSysSetInfo)bf.ReadObject(fsIn);
                    // Replaces the entire struct, so every field now comes from the file.
                    SysUserSetInfo = result;
                }
                catch (SerializationException)
                {
                    // Only a SerializationException is caught; an unreadable file is then treated
                    // like a missing one and the in-memory values are kept.
                    SysUserSetInfo.Options.ShowPathOverConvert = true;
                }
                fsIn.Close();
            }
            else 
            {
                SysUserSetInfo.Options.ShowPathOverConvert = true;
                return;
            
            }
        }


        /// <summary>
        /// 获得产品版本信息
        /// </summary>
        public static void getProductInfoBy(System.Resources.ResourceManager rm, string ResouceName)
        {
            /////////将字符串转为XML

            string content = rm.GetObject(ResouceName).ToString();

            // The resource object's text must be a well-formed XML document, or LoadXml throws.
            XmlDocument contentDoc = new XmlDocument();
            contentDoc.LoadXml(content);
            // If there is no Evretix root element, root is null and the loop below throws.
            XmlNode root = contentDoc.SelectSingleNode("Evretix"); //查找根节点
            // The foreach casts each child node to XmlElement, so every child of the root must be
            // an element.
            foreach (XmlElement xe in root) {
                // Each known element name sets one ReleaseInfo member; unknown names are skipped,
                // and if a name repeats, the last one wins.
                if(xe.Name=="Version_Type"){
                    ReleaseInfo.VersionType=xe.InnerText.ToString() ;
                }
                else  if (xe.Name == "Company_Name")
                {
                    ReleaseInfo.CompanyName = xe.InnerText.ToString();
                }
                else if (xe.Name == "Product_Name")
                {
                    ReleaseInfo.ProdectName = xe.InnerText.ToString();
                }
                else if (xe.Name == "Vendor_ID")
                {
                    ReleaseInfo.CompanyID = xe.InnerText.ToString();
                }
                else if (xe.Name == "Product_ID")
                {
                    ReleaseInfo.ProductID = xe.InnerText.ToString();
                }
                else if (xe.Name == "Product_Type")
                {
                    ReleaseInfo.ProductType = xe.InnerText.ToString();
                }

                else if (xe.Name == "Registry_Name")
                {
                    ReleaseInfo.RegistName = xe.InnerText.ToString();
                }
                else if (xe.Name == "Product_Page")
                {
                    ReleaseInfo.ProductPage = xe.InnerText.ToString();
                }
                else if (xe.Name == "Company_Page")
                {
                    ReleaseInfo.CompanyPage = xe.InnerText.ToString();
                }

                else if (xe.Name == "Help_URL")
                {
                    ReleaseInfo.ProductHelp = xe.InnerText.ToString();
                }

                else if (xe.Name == "Upgrade_URL")
                {
                    ReleaseInfo.UpgradeURL = xe.InnerText.ToString();
                }
                else if (xe.Name == "Release_URL")
                {
                    ReleaseInfo.ReleaseURL = xe.InnerText.ToString();
                }
                else if (xe.Name == "Support_URL")
                {
                    ReleaseInfo.SupportURL = xe.InnerText.ToString();
                }
                else if (xe.Name == "Trial_Name")
                {
                    ReleaseInfo.Trial_Name = xe.InnerText.ToString();
                }
                else if (xe.Name == "Std_Name")
                {
                    ReleaseInfo.Std_Name = xe.InnerText.ToString();
                }
                else if (xe.Name == "RegistCompanyMD5")
                {
                    ReleaseInfo.RegistCompanyMD5 = xe.InnerText.ToString();
                }
                else if (xe.Name == "RegistProductNameMD5")
                {
                    ReleaseInfo.RegistProductNameMD5 = xe.InnerText.ToString();
                }
                else if (xe.Name == "LinkID")
                {
                    ReleaseInfo.LinkID = xe.InnerText.ToString();
                }
                else if (xe.Name == "IsRegnow")
                {
                    // bool.Parse accepts True or False in any letter case, ignoring surrounding
                    // whitespace; any other text throws FormatException.
                    ReleaseInfo.isRenow = bool.Parse(xe.InnerText.ToString());
                }
                else if (xe.Name == "DevelopMentTime")
                {
                    ReleaseInfo.DevelopMentTime = xe.InnerText.ToString();
                }

                else if (xe.Name == "Version")
                {
                    ReleaseInfo.Version = xe.InnerText.ToString();
                }
            
            }

        }

    }
}
