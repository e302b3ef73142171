/*
 * Declares static P/Invoke bindings to user32.dll for mouse capture, message sending, combo box
 * details, window rectangles, painting and window animation, so callers use them without an
 * instance.
 */
using System;
using System.Runtime.InteropServices;

namespace PhotoSlip.CustContrls
{
    public class ApiFunction
    {
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, WindowsMessage wMsg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "GetComboBoxInfo")]
        public static extern bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo cbi);

        /// <summary>
        /// The window's screen rectangle is written into the RECT passed by reference, so the
        /// caller supplies the struct to be filled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="GetWindowRect")]
        public static extern int GetWindowRect(System.IntPtr hwnd, ref RECT lpRect);

        /// <summary>
        /// BeginPaint must be paired with EndPaint on the same window and the same PAINTSTRUCT.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "BeginPaint")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll", EntryPoint = "EndPaint")]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll", EntryPoint = "AnimateWindow")]
        public static extern bool AnimateWindow(IntPtr hWndWindow, int dwTime, AnimateIdentity dwFlags);
    }
}
