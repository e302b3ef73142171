/*
 * Wraps user32 SendMessage and FindWindow and packs byte arrays into WM_COPYDATA messages.
 * SendCopyData copies the bytes and a COPYDATASTRUCT into unmanaged memory, sends them with the
 * synchronous SendMessage, then frees both buffers. ReceivCopyData, called from a window's message
 * handler, copies the data back into a managed array. TAGWINDOWSMESSAGE gives a fixed-size layout
 * for a form name, handle, control type and control name.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PhotoSlip
{
    public class WindowsSendMessage
    {
        public const int WM_COPYDATA = 0x004A;
        public const int WM_SIZE = 0x0005;
        public const int WM_SHOWWINDOW = 0x0018;
        public const int WM_USER = 0x0400;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);


        /// <summary>
        /// Sequential layout matches the Win32 COPYDATASTRUCT: a pointer-sized tag, a byte count
        /// and a data pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT//发送值包
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TAGWINDOWSMESSAGE
        {
            /// <summary>
            /// ByValTStr stores each string inline as a fixed 1024-character buffer, so the struct
            /// always has the same size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string FormName;//窗体名称
            public IntPtr FormHandle;//窗体句柄
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string ControlType;//控件类型
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string ControlName;//控件名称
        }

        public static int SendCopyData(IntPtr hWnd, int dwData, byte[] lpdata)
        {
            COPYDATASTRUCT copyData = new COPYDATASTRUCT();

            copyData.dwData = (IntPtr)dwData;
            copyData.cbData = lpdata.Length;
            // Both allocations are freed in finally, even if SendMessage throws, so the receiving
            // window must copy the data before it returns.
            copyData.lpData = Marshal.AllocHGlobal(lpdata.Length);
            Marshal.Copy(lpdata, 0, copyData.lpData, lpdata.Length);
            IntPtr theLPara = Marshal.AllocHGlobal(Marshal.SizeOf(copyData));
            Marshal.StructureToPtr(copyData, theLPara, true);
            int theReturnValue = 0;

            try
            {
                theReturnValue = SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, theLPara);
            }
            finally
            {
                Marshal.FreeHGlobal(copyData.lpData);
                Marshal.DestroyStructure(theLPara, typeof(COPYDATASTRUCT));
                Marshal.FreeHGlobal(theLPara);
            }
            return theReturnValue;
        }

        public static void ReceivCopyData(ref Message m, out int dwData, out byte[] lpdata)
        {
            // The system-supplied lpData is valid only while the message is being handled, so it
            // is copied at once. A dwData set from an int by SendCopyData always fits ToInt32.
            // Setting Result to zero is the reply sent back to the sender.
            COPYDATASTRUCT copyData = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));

            dwData = ((IntPtr)copyData.dwData).ToInt32();
            lpdata = new byte[copyData.cbData];
            Marshal.Copy(copyData.lpData, lpdata, 0, copyData.cbData);
            m.Result = IntPtr.Zero;
        }


    }
}
