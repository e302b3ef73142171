/*
 * Keeps the product's release data as public static fields: names, version labels, web addresses,
 * registry key names and flags. The URL properties only return the underscore fields, which are
 * themselves public and writable, so assigning a field changes what its property returns.
 * SysSettingInfo builds its per-user folder from CompanyName and ProductName, and KeyPath is
 * derived from the same two fields.
 */
using System;

namespace PublicUntility
{
    public static class ReleaseInfo
    {
        public static string ProductPage
        {
            get { return _productPage; }
        }

        public static string ProductHelp
        {
            get { return _productHelp; }
        }

        public static string UpgradeURL
        {
            get { return _upgradeURL; }
        }

        public static string ReleaseURL
        {
            get { return _releaseURL; }
        }

        public static string SupportURL
        {
            get { return _supportURL; }
        }

        public static string AdSettingURL
        {
            get { return _adSettingURL; }
        }

        public static string RegisteredURL
        {
            get { return _registeredURL; }
        }

        public static string ReviewURL
        {
            get { return _reviewURL; }
        }

        public static string FeedbackURL
        {
            get { return _feedbackURL; }
        }

        public static string EvreTix = "008700900092";
        public static string wEbCAmFORwiN = "01050114010600830075008601130111008701170112009701110082011001140124";
        public static string FileTypes = "".ToLower();//程序能处理的文件格式

        public static string VendorID = "17294";
        #region =======系统信息========
        public static string CompanyName = "brileDex";//公司名称
        /// <summary>
        /// RegistryName currently equals ProductName, but KeyPath is built from ProductName, so
        /// changing only RegistryName leaves the key path unchanged.
        /// </summary>
        public static string RegistryName = "Flash Gallery Maker";//Registry 名称
        public static string ProductID = "205";//产品ID
        public static string ProductName = "Flash Gallery Maker";//产品名称，用作显示的
        public static string Version = "1.1.0";//产品版本，为“主版本号.小版本号.Release版本号”
        public static string CreateTime = "11/04/14";//发布日期
        public static string VersionType = "Std";//产品版本，如Std、Pro
        public static string ProductType = "Pro";//产品类别,如：Pro、Std、Platinum等
        /// <summary>
        /// These backing fields are public, so callers can bypass the getter-only properties above
        /// and overwrite them at run time.
        /// </summary>
        public static string _productPage = "http://www.vendor.example/flash-gallery-maker/";//产品页面
        public static string _productHelp = "http://www.vendor.example/flash-gallery-maker/";//在线帮助页面
        public static string _upgradeURL = "http://www.vendor.example/upgrade/flash-gallery-maker/";//升级文件存放地址
        public static string _releaseURL = "http://www.vendor.example/release/flash-gallery-maker/";//发布的信息
        public static string _supportURL = "http://www.vendor.example/support/";//客户支持中心URL
        /// <summary>
        /// AdSettingURL, RegisteredURL, ReviewURL and FeedbackURL return these empty strings unless
        /// a caller assigns the fields.
        /// </summary>
        public static string _adSettingURL = "";//配置信息文件URL
        public static string _registeredURL = "";
        public static string _reviewURL = "";
        public static string _feedbackURL = "";
        public static bool IsFree = false;
        public static bool IsRegnow = true;
        public static string LinkID = "is-sw-205-110_briledexcom";
        public static string AgentNo = "";//代理编号
        /// <summary>
        /// Static field initializers run in textual order, so CompanyName and ProductName are
        /// already set when this one runs. The result,
        /// Software\&lt;CompanyName&gt;\&lt;ProductName&gt;\reg, is computed once at type
        /// initialization and does not follow later changes to either field.
        /// </summary>
        public static string KeyPath = @"Software\" + CompanyName + @"\" + ProductName + @"\reg";
        public static string KeyName_Regname = "regname";
        public static string KeyName_License = "License";
        public static int DefaultProfileID = 0;
        #endregion
    }
}
