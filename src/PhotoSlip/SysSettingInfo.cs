/*
 * Holds the program's working paths as static settings. LoadSysSetInfo builds a per-user base
 * folder from the Personal special folder plus ReleaseInfo.CompanyName and
 * ReleaseInfo.ProductName, then derives the temp, download and config-file paths from it. The
 * properties stay null until LoadSysSetInfo runs or a caller sets them, so call it before reading
 * any of them.
 */
using PublicUntility;
using System;
using System.Windows.Forms;

namespace ProjectInfoManager
{
    public static class SysSettingInfo
    {
        /// <summary>
        /// Each backing field can also be overwritten through its public setter after
        /// LoadSysSetInfo has run.
        /// </summary>
        private static string _userConfigInfoFilePath;//视频配置文件所在目录
        private static string _downloadsDirectory;//下载目录
        private static string _tempFilesDirectory;//临时资源目录
        private static string _languageDirectory;//语言包目录
        private static string _skinsDirectory;//皮肤资源目录

        public static string SkinsDirectory
        {
            get { return _skinsDirectory; }
            set { _skinsDirectory = value; }
        }

        public static string LanguageDirectory
        {
            get { return _languageDirectory; }
            set { _languageDirectory = value; }
        }

        public static string UserConfigInfoFilePath
        {
            get { return _userConfigInfoFilePath; }
            set { _userConfigInfoFilePath = value; }
        }

        public static string DownloadsDirectory
        {
            get { return _downloadsDirectory; }
            set { _downloadsDirectory = value; }
        }

        /// <summary>
        /// 临时资源的目录
        /// </summary>
        public static string TempFilesDirectory
        {
            get { return _tempFilesDirectory; }
            set { _tempFilesDirectory = value; }
        }

        /// <summary>
        /// 载入系统设置
        /// </summary>
        public static void LoadSysSetInfo()
        {
            // Parts are joined with a hard-coded backslash and no folder is created here; with a
            // Personal folder of D:\Docs the base is D:\Docs\<CompanyName>\<ProductName>, and the
            // temp path becomes that plus \Temps.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + ReleaseInfo.CompanyName + "\\" + ReleaseInfo.ProductName ;
            TempFilesDirectory = dir + "\\Temps";
            DownloadsDirectory = dir + "\\Downloads";
            UserConfigInfoFilePath = dir + "\\VideoSetting.bin";
            // The language and skin folders depend on where the program runs from, not on the
            // user, so every user of one installation reads the same ones.
            LanguageDirectory = Application.StartupPath + "\\lang";
            SkinsDirectory = Application.StartupPath + "\\skins";
        }
    }
}
