/*
 * Holds product and release settings in public static fields and fills them at run time.
 * LoadReleaseInfo parses an XML string from the application resources and copies each child of its
 * root element into the static field with the same name as the element. It then rebuilds KeyPath
 * from the loaded CompanyName and ProdectName. If UpdateList.xml exists in the startup folder, its
 * version, last update time and update address overwrite Version, CreateTime and UpgradeURL.
 * BuyInfo reads these fields, so LoadReleaseInfo has to run first or they stay null.
 */
using System;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace PhotoSlip
{
    class ReleaseInfo
    {
        public enum TSysInfor
        {
            Version_Type,
            Company_Name,
            Product_Name,
            Vendor_ID,
            Product_ID,
            Product_Type,
            Registry_Name,
            Product_Page,
            Help_URL,
            Upgrade_URL,
            Release_URL,
            Support_URL,
            Trial_Name,
            Std_Name,
            IsR,
            LinkID
        }
        /// <summary>
        /// 是否已注册
        /// </summary>
        public static int IsRegist = 0;
        /// <summary>
        /// 公司ID
        /// </summary>
        public static string CompanyID;
        /// <summary>
        /// 全名
        /// </summary>
        public static string CompanyName;
        /// <summary>
        /// Used together with CompanyName to build the registry paths that BuyInfo reads.
        /// </summary>
        public static string RegistName;
        /// <summary>
        /// 产品ID
        /// </summary>
        public static string ProductID;
        /// <summary>
        /// 产品名称
        /// </summary>
        public static string ProdectName;
        /// <summary>
        /// 创建时间
        /// </summary>
        public static string CreateTime;
        /// <summary>
        /// 版本类型
        /// </summary>
        public static string VersionType;
        /// <summary>
        /// 产品类型
        /// </summary>
        public static string ProductType;
        /// <summary>
        /// 产品页面URL
        /// </summary>
        public static string ProductPage;
        /// <summary>
        /// 公司页面URL
        /// </summary>
        public static string CompanyPage;
        /// <summary>
        /// 帮助URL
        /// </summary>
        public static string ProductHelp;
        /// <summary>
        /// 更新URL
        /// </summary>
        public static string UpgradeURL;
        /// <summary>
        /// 发布频道URL
        /// </summary>
        public static string ReleaseURL;
        /// <summary>
        /// 支持URL
        /// </summary>
        public static string SupportURL;
        /// <summary>
        /// Demo版本名称
        /// </summary>
        public static string Trial_Name;
        /// <summary>
        /// Full版本名称
        /// </summary>
        public static string Std_Name;
        /// <summary>
        /// 是否是R版
        /// </summary>
        public static bool IsR;
        /// <summary>
        /// LinkID
        /// </summary>
        public static string LinkID;

        /// <summary>
        /// 公司名称+产品名称做+LIcense 做MD5码 两个加密码做比较，
        /// </summary>
        public static string RegistCompanyMD5;
        public static string RegistProductNameMD5;
        /// <summary>
        /// 是不是新注册的，这些检测不需要
        /// </summary>
        public static bool isRenow = false;

        /// <summary>
        /// 开发时间
        /// </summary>
        public static string DevelopMentTime;
        /// <summary>
        /// 版本号
        /// </summary>
        public static string Version;
        /// <summary>
        /// KeyPath  =  ROOT+\\公司名称\\产品名称\\
        /// KeyName_Regname = regname
        /// KeyName_License=License
        /// </summary>
        public static string KeyPath = "Software\\" + CompanyName + "\\" + ProdectName + "\\reg";
        public static string KeyName_Regname = "regname";
        public static string KeyName_License = "License";
        /// <summary>
        /// 取节点值
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static string GetNodeValue(string p, XmlNodeList nls)
        {
            // Returns the text of the first element named p, or an empty string when none matches;
            // each node is cast to XmlElement, so a text or comment child throws
            // InvalidCastException.
            foreach (XmlNode noe in nls)
            {
                XmlElement node = (XmlElement)noe;
                if (node.Name == p)
                {
                    return node.InnerText;
                }

            }
            return "";
        }

        /// <summary>
        /// 读取文件信息
        /// </summary>
        public static void LoadReleaseInfo()
        {
            XmlDocument xxd = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched.
            xxd.XmlResolver = null;
            string xmlstr = PhotoSlip.Properties.Resources.DefineReleaseInfo;
            xxd.LoadXml(xmlstr);
            // Only the children of this root element are read; if the root is missing, node is
            // null and the next line throws.
            XmlNode node = xxd.SelectSingleNode("/Evretix");
            XmlNodeList nls = node.ChildNodes;
            foreach (XmlNode nd in nls)
            {
                // An element is copied only when a public static field has exactly its name,
                // matched case-sensitively; other elements are ignored, and fields without an
                // element keep their defaults. Convert.ChangeType turns the text into the field
                // type, so True in an IsR element sets the bool, and text that cannot convert
                // throws FormatException.
                FieldInfo field = typeof(ReleaseInfo).GetField(nd.Name);
                if (field != null)
                {
                    field.SetValue(null, Convert.ChangeType(nd.InnerText, field.FieldType));
                }
            }
            
            // The field initializer ran while CompanyName and ProdectName were still null, which
            // concatenate as empty strings, so the path is rebuilt here from the loaded values.
            KeyPath = "Software\\" + CompanyName + "\\" + ProdectName + "\\reg";

            string refilepath = Application.StartupPath + "\\UpdateList.xml";
            //判断客户端文件是否存在    
            if (System.IO.File.Exists(refilepath))
            {
                XmlDocument xxD = new XmlDocument();
                xxD.XmlResolver = null;
                // Each of the three paths read below must exist; a missing one leaves node null
                // and throws NullReferenceException.
                xxD.Load(refilepath);
          
                node = xxD.SelectSingleNode("/AutoUpdater/Application/Version");

                ReleaseInfo.Version = node.InnerText;

                node = xxD.SelectSingleNode("/AutoUpdater/Updater/LastUpdateTime");

                ReleaseInfo.CreateTime = node.InnerText;

                node = xxD.SelectSingleNode("/AutoUpdater/Updater/Url");

                UpgradeURL = node.InnerText;

           }
        }

    }
}
