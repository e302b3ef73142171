/*
 * Builds the purchase URL for the current release from the static ReleaseInfo settings and, on one
 * path, from registry values. getBuyNowUrl first makes a tracking tag from ReleaseInfo.LinkID and
 * the current time, then picks one of two URL forms by IsR. With IsR true, a product type of "Cus"
 * gets a fixed affiliate. Otherwise a stored BuyURL is read from the local-machine registry, then
 * from the current-user registry. Only when both are empty is the URL assembled, with an affiliate
 * taken from the recorded install name if it carries one.
 */
using System;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace ProjectInfoManager
{
    public static class BuyInfo
    {
        #region 公共字段
        //默认补丁版本
        private static string STR_IROGSOFT_VERSION = "0";
        //注册表路径
        private static string Buy_Key_Path = "SOFTWARE\\Digital River\\SoftwarePassport";

        //快捷购买的Key
        private static string Buy_Key_Str = "BuyURL";
        //注册表下安装名的Key
        private static string Buy_InstallName_Key_Str = "InstallName";

        //注册表下reg的值名
        private static string Buy_Regedit_KeyName = "reg";
        //注册表下setting的值名
        private static string Buy_Setting_KeyName = "setting";
        //1.快捷购买URL
        private static string PRUCHASE_LINK_VIDEO = "https://www.regnow.com/checkout/cart/new/";
        /// <summary>
        /// Static, so it keeps the affiliate query last assigned in getBuyNowUrl across calls.
        /// </summary>
        private static string TempOutAiffStr = "";
        private static string PRUCHASE_LINK_VIDEO_H = "https://usd.swreg.org/cgi-bin/s.cgi?s=";
        #endregion
        #region 购买链接地址
        /// <summary>
        /// 获得快捷购买URL
        /// </summary>
        /// <param name="IsR">默认true</param>
        /// <returns></returns>
        public static string getBuyNowUrl(bool IsR = true)
        {

            string buyUrl = string.Empty;
            #region 购买URL

            string buylinkID = string.Empty;
            // The tag is a timestamp down to ten-thousandths of a second. It is prefixed with
            // LinkID and an underscore when LinkID is not empty.
            if (ReleaseInfo.LinkID == "")
            {
                buylinkID = DateTime.Now.ToString("yyyyMMddhhmmssffff");
            }
            else
            {
                buylinkID = ReleaseInfo.LinkID + "_" + DateTime.Now.ToString("yyyyMMddhhmmssffff");
            }
            // The two URL forms name the tag parameter differently: linkid when IsR is true, t
            // otherwise.
            if (IsR)
            {
                buylinkID = "linkid=" + buylinkID;
            }
            else
            {
                buylinkID = "t=" + buylinkID;
            }

            if (IsR)
            {
                if (ReleaseInfo.Product_Type.Equals("Cus"))
                {
                    TempOutAiffStr = "?affiliate=46249";
                    buyUrl = PRUCHASE_LINK_VIDEO + ReleaseInfo.Vendor_ID + "-" + ReleaseInfo.Product_ID + TempOutAiffStr + "&" + buylinkID;
                }
                else
                {
                    string reg = string.Empty;
                    string curReg = string.Empty;
                    string install = string.Empty;

                    Regex regex = new Regex(@"^[1-9]\d*|0$");
                    var reg_Local = new RegistryKeys("LOCAL_MACHINE");
                    // A BuyURL value stored under the company, registry-name and version subkey is
                    // returned as is, without the tag.
                    string buyUrl_Local = reg_Local.GetRegVal(Buy_Key_Path + "\\" + ReleaseInfo.Company_Name + "\\" + ReleaseInfo.Registry_Name + "\\" + STR_IROGSOFT_VERSION, Buy_Key_Str, reg);
                    if (!string.IsNullOrEmpty(buyUrl_Local))
                    {
                        buyUrl = buyUrl_Local;
                    }
                    else
                    {
                        // The current-user hive is consulted only when the local-machine value is
                        // null or empty.
                        var reg_Current = new RegistryKeys("CURRENT_USER");
                        string buyUrl_Current = reg_Current.GetRegVal(Buy_Key_Path + "\\" + ReleaseInfo.Company_Name + "\\" + ReleaseInfo.Registry_Name + "\\" + STR_IROGSOFT_VERSION, Buy_Key_Str, curReg);
                        if (!string.IsNullOrEmpty(buyUrl_Current))
                        {
                            buyUrl = buyUrl_Current;
                        }
                        else
                        {
                            buyUrl = PRUCHASE_LINK_VIDEO + ReleaseInfo.Vendor_ID + "-" + ReleaseInfo.Product_ID;
                            //获得安装名
                            string installName = reg_Current.GetRegVal("Software" + "\\" + ReleaseInfo.Company_Name + "\\" + ReleaseInfo.Registry_Name + "\\" + Buy_Setting_KeyName, Buy_InstallName_Key_Str, install);
                            string subAffiliate = string.Empty;
                            if (string.IsNullOrEmpty(installName))
                            {
                                // Without an install name, the tag becomes the first query
                                // parameter.
                                buyUrl = buyUrl + "?" + buylinkID;
                            }
                            else
                            {
                                bool isSub = false;
                                if (installName.Contains("-"))
                                {
                                    // The piece starting at the first '-' is cut to the length of
                                    // the gap between the last '-' and the last '.'. It then loses
                                    // its first two characters. If the remainder matches the
                                    // regex, it becomes the affiliate value and the tag follows
                                    // with '&'.
                                    string subStr = installName.Substring(installName.IndexOf('-'), System.Convert.ToInt32(installName.LastIndexOf('.')) - System.Convert.ToInt32(installName.LastIndexOf('-')));
                                    if (regex.Match(subStr.Trim().Substring(2, subStr.Trim().Length - 2).ToString()).Success)
                                    {
                                        isSub = true;
                                        subAffiliate = "?affiliate=" + subStr.Trim().Substring(2, subStr.Trim().Length - 2).ToString();
                                    }
                                }
                                if (isSub)
                                {
                                    buyUrl = buyUrl + subAffiliate + "&" + buylinkID;
                                }
                                else
                                {
                                    buyUrl = buyUrl + "?" + buylinkID;
                                }
                            }
                        }
                    }
                    reg_Local.CloseRootKey();
                }
            }
            else
            {
                // This form repeats the vendor ID in two parameters and adds fixed q, v and d
                // values before the tag.
                buyUrl = PRUCHASE_LINK_VIDEO_H + ReleaseInfo.Vendor_ID + "&p=" + ReleaseInfo.Vendor_ID + "-" + ReleaseInfo.Product_ID + "&q=1&v=0&d=0&" + buylinkID;
            }
            #endregion

            // Never null: every branch assigns a concatenated or non-empty string.
            return buyUrl;
        }


        #endregion
    }
}
