using System;
using System.Runtime.InteropServices;

namespace PhotoSlip
{
    public static class UConut
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int WM_SIZE = 0x0005;
        /// <summary>
        /// These WMSZ values are system-command codes in the SC_SIZE range, not WM_SIZING edge
        /// codes; SC_SIZE plus an edge number picks the edge to resize from.
        /// </summary>
        public const int WMSZ_LEFT = 0xF001;
        public const int WMSZ_RIGHT = 0xF002;
        public const int WMSZ_TOP = 0xF003;
        public const int WMSZ_TOPLEFT = 0xF004;
        public const int WMSZ_TOPRIGHT = 0xF005;
        public const int WMSZ_BOTTOM = 0xF006;
        public const int WMSZ_BOTTOMLEFT = 0xF007;
        public const int WMSZ_BOTTOMRIGHT = 0xF008;
        public const int SC_MOVE = 0xF010;
        /// <summary>
        /// Sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION after ReleaseCapture makes Windows drag
        /// the window as if its caption were held.
        /// </summary>
        /// <summary>
        /// WParam of WM_SIZE: the window was restored, or minimized.
        /// </summary>
        public const int SIZE_RESTORED = 0;
        public const int SIZE_MINIMIZED = 1;
        public const int HTCAPTION = 0x0002;
        public const int SC_SIZE = 0xF000;
        /// <summary>
        /// These three are long while the SendMessage wParam is int, so they need a cast before
        /// they can be passed.
        /// </summary>
        public const long SC_MAXIMIZE = 0xF030;
        public const int SC_RESTORE = 0xF120;
        public const long SC_MINIMIZE = 0xF020;
        public const long SC_CLOSE = 0xF060;

        /// <summary>
        /// 发送鼠标释放消息函数
        /// 当按住touming控件左键不放拖动的时候十分必要，要用到API
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();


        /// <summary>
        /// 发送鼠标消息API
        /// 当按住touming控件左键不放拖动的时候十分必要，要用到API
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="wMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// 	ShellExecute方法
        /// 
        ///        1、hwnd   //窗口句柄 
        ///2、lpOperation ：可为 open、new //操作
        ///3、 lpFile：要打开的文件名 
        ///4、lpParameters：执行exe的参数 
        ///5、lpDirectory：执行的工作目录 
        ///6、 nShowCmd ：以什么方式显示
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lpOperation"></param>
        /// <param name="lpFile"></param>
        /// <param name="lpParameters"></param>
        /// <param name="lpDirectory"></param>
        /// <param name="nShowCmd"></param>
        /// <returns></returns>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);


        /// <summary>
        /// 	CreateRoundRectRgn 方法
        /// 	绘制圆角区域
        /// 
        /// 1、nLeftRect矩形左上角ｘ left为0
        /// 2、nTopRect矩形上角点ｙ  top为0
        /// 3、nRightRect矩形右下角点x  width-1
        /// 4、nBottomRect矩形右下角点y  Hegiht-1
        /// 
        /// //两个绘制出来的椭圆尺寸 越大圆角越大
        /// 5、nWidthEllipse圆角对角线宽 
        /// 6、nHeightEllipse圆角对角线长
        /// 
        /// </summary>
        /// <param name="nLeftRect"></param>
        /// <param name="nTopRect"></param>
        /// <param name="nRightRect"></param>
        /// <param name="nBottomRect"></param>
        /// <param name="nWidthEllipse"></param>
        /// <param name="nHeightEllipse"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll ")]
        public static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect,
                                                        int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        /// <summary>
        /// 	SetWindowRgn方法 
        /// 
        /// 指定窗口的窗口区域。 将整个窗口，而不只是一个窗口客户区，设置为指定的区域。
        /// 设置完窗口区域后，操作系统将窗口区域中的坐标信息作为相对于窗口左上角的坐标。
        ///  
        /// HWND    hWnd,    // 要设置窗口区域的窗口句柄
        ///  HRGN    hRgn,    // 会话窗口内指定的区域
        /// BOOL    bRedraw    // 表示是否永久重绘该会话窗口 一个指示窗口是否在设置了区域后重绘的标记。如果 bRedraw 为 TRUE，操作系统安排重绘；否则，无论显示的内容以后发生什么变化，窗口的客户区保持不变；
        /// 成功返回非零值，错误返回为零
        /// 
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="hRgn"></param>
        /// <param name="bRedraw"></param>
        /// <returns></returns>
        [DllImport("user32")]
        public static extern IntPtr SetWindowRgn(IntPtr hwnd, IntPtr hRgn, Boolean bRedraw);

        /// <summary>
        /// DestroyWindow only works on windows created by the calling thread.
        /// </summary>
        [DllImport("user32")]
        public static extern bool DestroyWindow(IntPtr hwnd);



        /// <summary>
        /// 根据icon文件获取Icon句柄必须根据具体应用指定参数nIconIndex
        /// 
        ///当nIconIndex=-1 或 ‐2时候，函数不再返回图标句柄，而是返回可执行文件中的图标个数。
        ///定义中的参数：int hInst（实例句柄）  lpszExeFileName（文件名）  nIconIndex图片的索引值
        ///返回值为图标句柄，如果失败为空
        /// </summary>
        /// <param name="hInst"></param>
        /// <param name="lpszExeFileName"></param>
        /// <param name="nIconIndex"></param>
        /// <returns>返回图标句柄IntPtr</returns>
        [DllImport("shell32.dll")]
        public static extern IntPtr ExtractIcon(int hInst, string lpszExeFileName, int nIconIndex);

        public static ElementObject ElementObject = new ElementObject();

    }
}
