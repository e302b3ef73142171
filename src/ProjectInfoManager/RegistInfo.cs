/*
 * Holds two internal static strings of digits and exposes two static methods, CheckRegister and
 * Regist, each taking a region name and a region code; CheckRegister lets both default to null.
 */
using System.Collections;//载入Hashtable用
using System.Threading;//载入Thread线程用
using System.Globalization;//这个库要载入需要更改语言包的类,用于获取区域名和区域代号
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace ProjectInfoManager
{
    public class RegistInfo
    {
        internal static string EvreTix = "008700900092";
        internal static string wEbCAmFORwiN = "01210111010901010114010501200110012101070123011601040120";

        public static void CheckRegister(string regionName=null, string regionCode=null) {
          
        }

      

        public static void Regist(string regionName, string regionCode) {
          
       
           
        }

    }
}
