/*
 * Declares a P/Invoke binding to a native registration check in reglib.dll. A struct of five
 * strings is passed to it by reference, and the int it returns can be matched against the status
 * codes declared alongside.
 */
using System.Runtime.InteropServices;

namespace ProjectInfoManager
{
    public static class ProjectInfoStruct
    {
        public class NativeConstants
        {
            public const int TTS_CONVERTER_TTSREGLIB_H = 1;
            /// <summary>
            /// Zero means registered, and every other code listed here is 10001 or higher.
            /// </summary>
            public const int REGISTER_STATUS_REGISTERED = 0;
            public const int REGISTER_STATUS_USERNAMEEMPTY = 10001;
            public const int REGISTER_STATUS_LICENSEEMPTY = 10002;
            public const int REGISTER_STATUS_LICENSEERROR = 10003;
            public const int REGISTER_STATUS_CANNOTREGISTER = 10004;
            public const int ERROR_SYSTEM_HASBEENCRACK = 10053;
        }

        /// <summary>
        /// Structs lay out sequentially by default, so the native side reads these fields in
        /// declaration order, and reordering them changes what it receives.
        /// </summary>
        public struct RegistrationInfo
        {
            /// <summary>
            /// LPStr marshals each string as a null-terminated ANSI character pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string userName;//用户名称

            [MarshalAs(UnmanagedType.LPStr)]
            public string productName;//产品名称

            [MarshalAs(UnmanagedType.LPStr)]
            public string version;//版本号

            [MarshalAs(UnmanagedType.LPStr)]
            public string companyName;//公司名称

            [MarshalAs(UnmanagedType.LPStr)]
            public string md5LicenseCode;//注册码加密后的结果
        }

        /// <summary>
        /// 检查是否已经注册
        /// 此函数调用reglib.dll里面的检查函数，registrationInfo是待检查的信息
        /// </summary>
        [DllImport("reglib.dll", EntryPoint = "_checkRegCode@4")]
        public static extern int checkRegCode(ref RegistrationInfo registrationInfo);
    }
}
