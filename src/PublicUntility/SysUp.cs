/*
 * Update checking through static state shared by two separate paths. CheckForUpdate() reads the
 * server Url from the installed UpdateList.xml, downloads the server's list into a temp folder,
 * and compares per-file versions to fill htUpdateList and isUpdate. NeedUpdate() calls
 * LoadUpdateXML, which takes the URL and current version from ReleaseInfo, reads the remote list
 * directly, and sets AutoVersion, UpdateMD5 and UpdateFile before comparing versions.
 * SaveXmlSelectUpdate writes IsSelectUpdate back to the installed list. Instances only manage
 * disposal of a component and a handle.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace PublicUntility
{
    public class SysUp : IDisposable
    {
        #region 私有数据

        /// <summary>
        /// Backing field for UpdaterUrl, which both CheckForUpdate and LoadUpdateXML set before
        /// building UpdateXMLUrl.
        /// </summary>
        private static string _updaterUrl = null;
        #endregion

        #region 成员

        #region Component Designer generated code
        bool disposed;

        // obj handle
        IntPtr handle;

        // for close obj handle
        [DllImport("Kernel32", CharSet=CharSet.Auto) ]
        private static extern bool CloseHandle(IntPtr handle);

        private System.ComponentModel.Component component = new System.ComponentModel.Component();

        public static string mainAppExe;
        public static string tempUpdatePath;

        public static bool IsPingUpdateUrl;
        #endregion
        public SysUp()
        {
        }


        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time.
            
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The managed component is disposed only when called from Dispose(), not from the
        /// finalizer, while the handle is closed on both paths. The disposed flag makes any later
        /// call do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {

            if(!this.disposed)
            {
                if(disposing)
                {
                    component.Dispose();
                }

                CloseHandle(handle);
                handle = IntPtr.Zero;
            }
			disposed = true;
        }

        ~SysUp()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// 更新太慢的时候不用询问更新
        /// </summary>
        public static bool IsInit = false;
        /// <summary>
        /// 是否有新版本
        /// </summary>
        public static bool IsNew = false;

        /// <summary>
        /// 服务器升级程序MD5码
        /// </summary>
        private static string updateMD5;
        /// <summary>
        /// 当前文件MD5码
        /// </summary>
        private static string localMD5;
        /// <summary>
        /// 升级文件(zip压缩包)
        /// </summary>
        private static string updateFile;
        /// <summary>
        /// 主程序名称
        /// </summary>
        private static string mainName;
        /// <summary>
        /// 软件更新前的版本
        /// </summary>
        private static string updateVersion;
        /// <summary>
        /// 云端软件现有最新版本
        /// </summary>
        private static string autoVersion;

        /// <summary>
        /// 服务器升级程序MD5码
        /// </summary>
        public static string UpdateMD5
        {
            get
            {
                return updateMD5;
            }
            set
            {
                updateMD5 = value;
            }
        }

        /// <summary>
        /// 当前文件MD5码
        /// </summary>
        public static string LocalMD5
        {
            get
            {
                return localMD5;
            }
            set
            {
                localMD5 = value;
            }
        }

        /// <summary>
        /// 升级文件(zip压缩包)
        /// </summary>
        public static string UpdateFile
        {
            get
            {
                return updateFile;
            }
            set
            {
                updateFile = value;
            }
        }

        /// <summary>
        /// 主程序名称
        /// </summary>
        public static string MainName
        {
            get
            {
                return mainName;
            }
            set
            {
                mainName = value;
            }
        }

        /// <summary>
        /// 软件更新前的版本
        /// </summary>
        public static string UpdateVersion
        {
            get
            {
                return updateVersion;
            }
            set
            {
                updateVersion = value;
            }
        }

        /// <summary>
        /// 云端软件现有最新版本
        /// </summary>
        public static string AutoVersion
        {
            get
            {
                return autoVersion;
            }
            set
            {
                autoVersion = value;
            }
        }

        /// <summary>
        /// 更新程序地址
        /// </summary>
        public static string UpdaterUrl
        {
            get { return _updaterUrl; }
            set { _updaterUrl = value; }
        }

        /// <summary>
        /// The value is written back to the installed UpdateList.xml by SaveXmlSelectUpdate.
        /// </summary>
        public static bool IsSelectUpdate = true;
        /// <summary>
        /// Filled by CheckForUpdate() with the names of files that are new or newer on the server.
        /// </summary>
        public static List<string> htUpdateList = new List<string>();
        
        public static bool isUpdate = false;

        public static string UpdateXMLUrl;

        private static XmlFiles updaterXmlFiles = null;

        /// <summary>
        /// Every Updater/IsSelectUpdate element under the root of the installed UpdateList.xml is
        /// set to "true" or "false", and the file is saved. With no such element the file is saved
        /// unchanged; a missing file makes XElement.Load throw.
        /// </summary>
        public static void SaveXmlSelectUpdate()
        {
            string oldXmlUrl = Application.StartupPath + "\\UpdateList.xml";

            XElement oldDoc = XElement.Load(oldXmlUrl);

            IEnumerable<XElement> head = from eleC in oldDoc.Elements("Updater").Elements("IsSelectUpdate")
                                         select eleC;
            foreach (XElement ele in head)
            {
                ele.SetValue(SysUp.IsSelectUpdate);
            }

            oldDoc.Save(oldXmlUrl);
        }

        /// <summary>
        /// 更新软件
        /// </summary>
        public static void CheckForUpdate()
        {
            // The installed UpdateList.xml supplies the server Url, the entry point and the
            // applicationId. A load failure shows a message and returns without touching isUpdate.
            string updaterXmlFilePath = Application.StartupPath + "\\UpdateList.xml";

            string localXmlPath = string.Empty;
            try
            {
                updaterXmlFiles = new XmlFiles(updaterXmlFilePath); 
            }
            catch
            {
                MessageBox.Show("Configuration Error." , "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // UpdateXMLUrl must be set before DownAutoUpdateFile runs, because that method
            // downloads from it: a Url of X gives X/UpdateList.xml.
            UpdaterUrl = updaterXmlFiles.GetNodeValue("//Url");
            UpdateXMLUrl = updaterXmlFiles.GetNodeValue("//Url") + "/UpdateList.xml";
            mainAppExe = updaterXmlFiles.GetNodeValue("//EntryPoint");

            try
            {
                mainName = updaterXmlFiles.FindNode("//Application").Attributes["applicationId"].Value;
                // The temp folder is TEMP\_ + applicationId + _y_x_m_\, so the downloaded list
                // lands at a fixed per-application path.
                tempUpdatePath = Environment.GetEnvironmentVariable("Temp") + "\\_" + mainName + "_y_x_m_\\";
                DownAutoUpdateFile(tempUpdatePath);
            }
            catch
            {
                MessageBox.Show("Connection Timeout!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // DownAutoUpdateFile swallows its own errors, so a missing file here is how a failed
            // download shows up. isUpdate then stays as it was.
            localXmlPath = tempUpdatePath + "UpdateList.xml";
            if (!File.Exists(localXmlPath))
            {
                return;
            }
            // The downloaded copy is passed as the server list and the installed file as the local
            // list.
            int mm = CheckForUpdate(localXmlPath, updaterXmlFilePath, out htUpdateList);

            isUpdate = mm > 0 ? true : false;


        }

        /// <summary>
        /// 更新上下文
        /// 所有列表
        /// </summary>
        /// <param name="serverXmlFile"></param>
        /// <param name="localXmlFile"></param>
        /// <param name="listFile"></param>
        /// <returns></returns>
        public static int CheckForUpdate(string serverXmlFile , string localXmlFile , out List<string> listFile)
        {
            // Returns -1 with an empty list when either file is missing. Otherwise it counts
            // server files that are absent locally or carry a higher version. Files present only
            // locally are ignored.
            listFile = new List<string>();
            if (!File.Exists(localXmlFile) || !File.Exists(serverXmlFile))
            {
                return -1;
            }
            XmlFiles serverXml = new XmlFiles(serverXmlFile);
            XmlFiles localXml = new XmlFiles(localXmlFile);

            XmlNodeList serverList = serverXml.GetNodeList("AutoUpdater/Files");
            XmlNodeList localList = localXml.GetNodeList("AutoUpdater/Files");

            int count = 0;
            //本地系统文件对应的版本
            ArrayList localArr = new ArrayList();
            // localArr holds names and versions alternately, so the version of the name at index k
            // sits at k + 1. For local [a.dll, 1.0, b.dll, 2.0] and a server entry b.dll 2.1, k is
            // 2 and "2.0" is compared with "2.1".
            for (int i = 0; i < localList.Count; i++)
            {
                XmlNode tmpXli = localList.Item(i);
                string name = tmpXli.Attributes["Name"].Value.Trim();
                string localLastversion = tmpXli.Attributes["Ver"].Value.Trim();
                localArr.Add(name);
                localArr.Add(localLastversion);
            }
            //服务器文件
            for (int i = 0; i < serverList.Count; i++)
            {
                XmlNode tmpXls = serverList.Item(i);
                string name = tmpXls.Attributes["Name"].Value.Trim();
                string serverLastVersion = tmpXls.Attributes["Ver"].Value.Trim();
                //查找这个文件是否本地已经存在
                int k = localArr.IndexOf(name);
                if (k == -1)
                {
                    listFile.Add(name);
                    count++;
                }
                else if (k > -1)
                {
                    //服务器上有新文件 (compared part by part as numbers, so 10 is above 9)
                    if (new Version(serverLastVersion).CompareTo(new Version(localArr[k + 1].ToString())) > 0)
                    {
                        listFile.Add(name);
                        count++;
                    }
                }
            }

            return count;
        }

        #region 下载最新的文件资讯
        /// <summary>
        /// The folder is created first. The file is downloaded only when the probe response reports
        /// a positive ContentLength, so a response of unknown length (-1) is skipped. All failures
        /// are swallowed.
        /// </summary>
        public static void DownAutoUpdateFile(string downpath)
        {
            if (!Directory.Exists(downpath))
            {
                Directory.CreateDirectory(downpath);
            }

            string downloadFile = downpath + "/UpdateList.xml";

            try
            {
                //是否存在可以连接的网页
                WebRequest webRequest = WebRequest.Create(UpdateXMLUrl);
                WebResponse response = webRequest.GetResponse();
                if (response.ContentLength > 0)
                {
                    try
                    {
                        WebClient webClient = new WebClient();
                        webClient.DownloadFile(UpdateXMLUrl, downloadFile);
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// 加载新版本相关ini
        /// </summary>
        /// <returns></returns>
        public static void LoadUpdateXML()
        {
            // Everything comes from ReleaseInfo. UpgradeURL must end with a separator, because
            // "UpdateList.xml" is appended to it directly.
            MainName = ReleaseInfo.RegistryName;
            UpdateVersion = ReleaseInfo.Version;
            UpdaterUrl = ReleaseInfo.UpgradeURL;
            mainAppExe = ReleaseInfo.ProductName;

            UpdateXMLUrl = UpdaterUrl + @"UpdateList.xml";
            tempUpdatePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + MainName;
            if (!Directory.Exists(tempUpdatePath))
            {
                Directory.CreateDirectory(tempUpdatePath);
            }

            try
            {
                System.Net.WebClient webClient = new System.Net.WebClient();
                // IsPingUpdateUrl is set to true once the stream can be read. Any failure,
                // including a network error, ends up in the empty catch.
                if (webClient.OpenRead(UpdateXMLUrl).CanRead)
                {
                    IsPingUpdateUrl = true;
                    //使用xml读取树
                    XElement xdoc;
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTD processing is prohibited, so a remote document containing a DTD throws,
                    // and the catch below absorbs it.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    using (XmlReader reader = XmlReader.Create(UpdateXMLUrl, readerSettings))
                    {
                        xdoc = XElement.Load(reader);
                    }
                    // Only direct children of the root are read: Application/Version, Files/MD5
                    // and Files/Name. When an element repeats, the last one's value wins.
                    IEnumerable<XElement> versionHead = from ele in xdoc.Elements("Application").Elements("Version")
                                                  select ele;
                    foreach (XElement ele in versionHead)
                    {
                        AutoVersion = ele.Value;
                    }
                    IEnumerable<XElement> md5Head = from ele in xdoc.Elements("Files").Elements("MD5")
                                                    select ele;
                    foreach (XElement ele in md5Head)
                    {
                        UpdateMD5 = ele.Value;
                    }

                    IEnumerable<XElement> nameHead = from ele in xdoc.Elements("Files").Elements("Name")
                                                    select ele;
                    foreach (XElement ele in nameHead)
                    {
                        UpdateFile = ele.Value;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        /// <returns></returns>
        public static bool NeedUpdate()
        {
            // The result depends only on the version comparison: it is true when AutoVersion is
            // non-empty and greater than UpdateVersion. "1.2.10" against "1.2.9" gives true
            // because the parts are compared as numbers. Version parse errors are not caught here.
            LoadUpdateXML();

            //是否需要更新 
            bool update = false;
            if (!IsPingUpdateUrl)
            {
                update = false;
            }
            //新的版本大于原来的版本
            if (!string.IsNullOrEmpty(AutoVersion))
            {
                if (new Version(AutoVersion.Trim()).CompareTo(new Version(UpdateVersion.Trim())) > 0)
                {
                    update = true;
                }
            }
            else
            {
                update = false;
            }

            return update;
        }
    }
}
