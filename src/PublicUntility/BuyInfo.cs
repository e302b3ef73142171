/*
 * Builds the purchase address for the product from ReleaseInfo fields and the registry. With IsR
 * true, a buy address stored under the local machine key is returned as found. Otherwise a default
 * address made from CompanyID and ProductID gets a query string with a link ID and, when found, an
 * affiliate number taken from the installer file name recorded under the current user's settings
 * key. With IsR false, a second address form carries the company and product IDs and the link ID.
 * ReleaseInfo.LoadReleaseInfo has to have filled those fields first.
 */
using System;
using SkReg;
using Microsoft.Win32;
using System.IO;
using PhotoSlip;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Security.AccessControl;
using System.Security.Principal;
namespace PublicUntility
{
    public class BuyInfo
    {
        private static string TempOutAiffStr = "";
        #region 用于读取购买链接
        // Registry Consts
        private const string Reg_ProductRootKey = "\\Software";
        private const string Reg_RegisterNameKey = "\\regname";
        private const string Reg_LicenseCodeKey = "License";

        // SwPassport Text Consts
        private const string STR_GARLEZA_VERSION = "0";

        private const string Buy_Key_Path = "SOFTWARE\\Digital River\\SoftwarePassport";
        private const string Buy_Key_Str = "BuyURL";
        private const string Buy_InstallName_Key_Str = "InstallName";
        private const string Buy_Regedit_KeyName = "reg";
        private const string Buy_Setting_KeyName = "setting";
        private const string PRUCHASE_LINK_VIDEO = "https://www.regnow.com/checkout/cart/new/";
        private const string PRUCHASE_LINK_VIDEO_H = "https://usd.swreg.org/cgi-bin/s.cgi?s=";



        /// <summary>
        /// The link ID is ReleaseInfo.LinkID, an underscore and the current time as
        /// yyyyMMddhhmmssffff, or the time alone when LinkID is empty; it enters the query as
        /// linkid= with IsR and as t= without.
        /// </summary>
        public static string getBuyNowUrl(bool IsR = true)
        {
            string tempstr = string.Empty;
            string linkid = string.Empty;
            if (PhotoSlip.ReleaseInfo.LinkID == "")
            {
                linkid = DateTime.Now.ToString("yyyyMMddhhmmssffff");
            }
            else
            {
                linkid = PhotoSlip.ReleaseInfo.LinkID + "_" + DateTime.Now.ToString("yyyyMMddhhmmssffff");

            }

            if (IsR)
                linkid = "linkid=" + linkid;
            else
                linkid = "t=" + linkid;

            if (IsR)
            {
                // For ProductType "Cus" no lookup is done, and the empty tempstr is returned.
                if (!PhotoSlip.ReleaseInfo.ProductType.Equals("Cus"))
                {
                    string strGuid = string.Empty;
                    string strTemp2 = string.Empty;
                    string regStr = string.Empty;
                    Regex reg = new Regex(@"^[1-9]\d*|0$");

                    RegistryKeys LMkeycs = new RegistryKeys("LOCAL_MACHINE");

                    //获取LIC键下BuyURL
                    string lsURLstr = LMkeycs.GetRegVal(Buy_Key_Path + "\\" + PhotoSlip.ReleaseInfo.CompanyName + "\\" + PhotoSlip.ReleaseInfo.RegistName + "\\" + STR_GARLEZA_VERSION, Buy_Key_Str, strGuid);
                    // A stored address is used exactly as read, with no link ID or affiliate
                    // appended.
                    if (!String.IsNullOrEmpty(lsURLstr))
                    {
                        tempstr = lsURLstr;
                    }
                    //修改为从本机获取链接
                    else
                    {
                        RegistryKeys cukeycs = new RegistryKeys("CURRENT_USER");
                        string URL1 = LMkeycs.GetRegVal(Buy_Key_Path + "\\" + PhotoSlip.ReleaseInfo.CompanyName + "\\" + PhotoSlip.ReleaseInfo.RegistName + "\\" + STR_GARLEZA_VERSION, Buy_Key_Str, strTemp2);
                        if (!string.IsNullOrEmpty(URL1))
                        {
                            tempstr = URL1;
                        }
                        else
                        {

                            // This is the fallback address; everything appended to it below forms
                            // its query string.
                            tempstr = PRUCHASE_LINK_VIDEO + PhotoSlip.ReleaseInfo.CompanyID + "-" + PhotoSlip.ReleaseInfo.ProductID;
                            string valueInstallName = cukeycs.GetRegVal("Software\\" + PhotoSlip.ReleaseInfo.CompanyName + "\\" + PhotoSlip.ReleaseInfo.RegistName + "\\" + Buy_Setting_KeyName, Buy_InstallName_Key_Str, regStr);

                            string str1 = string.Empty;

                            //确定安装名
                            if (!string.IsNullOrEmpty(valueInstallName))
                            {
                                valueInstallName = valueInstallName.Trim();
                                // Only a value that starts with a quote is parsed: the text up to
                                // the next quote is taken as the executable path and reduced to
                                // its file name. Any other form, or an empty value, just gets
                                // ?linkid= and the ID.
                                if (valueInstallName[0] == '"')
                                {
                                    int index = valueInstallName.IndexOf('"', 1);
                                    if (index >= 0)
                                    {
                                        //执行文件名
                                        valueInstallName = valueInstallName.Substring(1, index - 1);
                                        valueInstallName = Path.GetFileName(valueInstallName);//获取指定路径的文件名

                                        bool isAffiliate = false;
                                        if (valueInstallName.Contains("-"))
                                        {
                                            // Takes the text that starts at the first '-', with a
                                            // length equal to the distance from the last '-' to
                                            // the last '.', then drops its first two characters;
                                            // if reg matches what remains, it becomes the
                                            // affiliate parameter.
                                            string str = valueInstallName.Substring(valueInstallName.IndexOf('-'), Convert.ToInt32(valueInstallName.LastIndexOf('.')) - Convert.ToInt32(valueInstallName.LastIndexOf('-')));

                                            if (reg.Match(str.Trim().Substring(2, str.Trim().Length - 2).ToString()).Success)
                                            {
                                                isAffiliate = true;
                                                str1 = "?affiliate=" + str.Trim().Substring(2, str.Trim().Length - 2).ToString();
                                            }

                                        }
                                        // The result is either the base address with ?affiliate=
                                        // and the number followed by &linkid=, or the base address
                                        // with only ?linkid=.
                                        if (isAffiliate)
                                            tempstr += str1 + "&" + linkid;
                                        else
                                            tempstr += "?" + linkid;
                                    }
                                    else
                                        tempstr += "?" + linkid;
                                }
                                else
                                    tempstr += "?" + linkid;
                            }
                            else
                                tempstr += "?" + linkid;
                        }
                    }
                    // Closes the local machine root opened above; this is reached only outside the
                    // "Cus" case.
                    LMkeycs.CloseRootKey();
                }
                return tempstr;
            }
            else
            {
                // The company ID appears twice, once alone and once joined to the product ID with
                // '-', and the link ID here starts with t=.
                tempstr = PRUCHASE_LINK_VIDEO_H + PhotoSlip.ReleaseInfo.CompanyID + "&p=" + PhotoSlip.ReleaseInfo.CompanyID + "-" + PhotoSlip.ReleaseInfo.ProductID + "&q=1&v=0&d=0&" + linkid;
                return tempstr;
            }
        }
        #endregion
    }
}
