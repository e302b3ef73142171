/*
 * Declares interop bindings for a native registration library: an ANSI struct of five strings
 * passed by reference to checkRegCode, integer constants named as registration statuses, and
 * imports for an error-message lookup and a system check.
 */
using System;
using System.Runtime.InteropServices;

namespace PhotoSlip
{
    class RegistInfo
    {
        /// <summary>
        /// Sequential layout means the native side reads the fields in declaration order, so
        /// reordering them changes what it sees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct RegistrationInfo
        {

            [MarshalAs(UnmanagedType.LPStr)]
            public string userName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string productName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string version;
            [MarshalAs(UnmanagedType.LPStr)]
            public string companyName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string md5LicenseCode;

        }
        public class NativeConstants
        {
            public const Int32 TTS_CONVERTER_TTSREGLIB_H = 1;
            public const Int32 REGISTER_STATUS_REGISTERED = (0);
            public const Int32 REGISTER_STATUS_USERNAMEEMPTY = (10001);
            public const Int32 REGISTER_STATUS_LICENSEEMPTY = (10002);
            public const Int32 REGISTER_STATUS_LICENSEERROR = (10003);
            public const Int32 REGISTER_STATUS_CANNOTREGISTER = (10004);
            public const Int32 ERROR_SYSTEM_HASBEENCRACK = (10053);
        }
        public class NativeMethods
        {
            [DllImport("reglib.dll", EntryPoint = "_checkRegCode@4")]
            public static extern Int32 checkRegCode(ref RegistrationInfo registrationInfo);

            [DllImport("ttsMessageDll.dll", EntryPoint = "_getErrorInfo@12")]
            public extern static string getErrorInfo(Int32 isRegister, string regMessage, Int32 reg);

            [DllImport("reglib.dll", EntryPoint = "checkSystemBroken")]
            public extern static int checkSystemBroken();
        }
    }
}
