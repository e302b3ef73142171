/*
 * Gathers the native interface used elsewhere: window message IDs offset from WM_USER, a struct
 * laid out for swfcombine.dll, and P/Invoke signatures for ImageEffect.dll, swfcombine.dll, user32
 * SendMessage and FlashRender.dll. The ImageEffect functions share one shape: an input pointer
 * plus a buffer pointer and four integers passed by reference, so the native side can write values
 * back into the caller's variables. Every native import here except SendMessage declares StdCall,
 * which has to match how the DLL exports the function or the stack is left unbalanced.
 */
using System;
using System.Runtime.InteropServices;
using PhotoSlip.CustContrls;

namespace PhotoSlip.Public
{
    class FunDLL
    {

        public const int WM_USER = 0x0400;
        /// <summary>
        /// WM_USER is 0x0400 (1024), so this ID is 1124 and the following ones count up from there.
        /// </summary>
        public const int WM_CHANGLE_MESSAGE = WM_USER + 100;
        public const int WM_FINISHBMP_MESSAGE = WM_USER + 101;
        public const int WM_FINISHONE_MESSAGE = WM_USER + 102;
        /// <summary>
        /// This name has the same value, 1126, as WM_FINISHONE_MESSAGE, so a handler comparing
        /// m.Msg matches both names alike.
        /// </summary>
        public const int WM_FINISHALL_MESSAGE = WM_USER + 102;
        public const int WM_FINISHALL_MESSAGEA = WM_USER + 103;
        public const int WM_CONVERT_FINISH_ONE = WM_USER + 104;
        public const int WM_CONVERT_FINISH_ALL = WM_USER + 105;
        public const int WM_CONVERT_FINISH = WM_USER + 106;

        /// <summary>
        /// A C# struct marshals with sequential layout by default, so field order and types must
        /// match the native struct exactly. Each ByValTStr field is embedded inline as a fixed
        /// 1024-character array, and longer strings are cut off when marshalled.
        /// </summary>
        public struct SwfCombineArg
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string outFileName;

            public int swf_Width;
            public int swf_Height;
            public int swf_Frame;

            public int module_Width;
            public int module_Height;

            public uint swf_backcolor;
            public int Is_watermark;
            public int Is_ExpirationReminder;
            public int Is_package;
            public int Dynamictime;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string waterlink;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string TempFolder;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string watermarkFileName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string tooltipFileName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string lastSlideFileName;

            public uint current_UTCTime;

        }
        /// <summary>
        /// The ref parameters let the native function write back through buffer, width, height,
        /// stride and format. The caller reads those values from its own variables after the call
        /// returns.
        /// </summary>
        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageGray(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format);

        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageGrayFilm(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format);

        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageLaplacian_Color(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format);


        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageLowpass(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format);

        /// <summary>
        /// Same signature as the functions above, plus one extra Int32 passed by value.
        /// </summary>
        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageGamma(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format, Int32 x);

        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageBox(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format, Int32 x);

        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageLinear(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format, Int32 x);

        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void 
            ImageEffect_ImageSharpen(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format, Int32 x);


        /// <summary>
        /// Takes two extra Int32 values by value, unlike the single extra argument of the previous
        /// functions.
        /// </summary>
        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void
            ImageEffect_ImageRand(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format, Int32 x, Int32 y);

        /// <summary>
        /// The extra argument is unsigned here, so the full 32-bit range passes through without a
        /// sign.
        /// </summary>
        [DllImport("ImageEffect.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void
             ImageEffect_ImageColorMask(IntPtr inputImage, ref IntPtr buffer, ref Int32 width, ref Int32 height, ref Int32 stride, ref Int32 format, UInt32 x);



        /// <summary>
        /// The argument is a raw pointer, so a SwfCombineArg must first be copied into unmanaged
        /// memory, for example with Marshal.StructureToPtr, and freed by the caller afterwards.
        /// </summary>
        [DllImport("swfcombine.dll", EntryPoint = "swfcombine_Win", CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 swfcombine(IntPtr arg);

        /// <summary>
        /// SendMessage does not return until the target window has handled the message.
        /// SetLastError lets Marshal.GetLastWin32Error report a failure after the call.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern Int32 SendMessage(IntPtr hWnd, Int32 msg, Int32 wParam, IntPtr lParam);

        /// <summary>
        /// The movie file is passed as a raw pointer, so the caller allocates the string in
        /// unmanaged memory, picks its encoding and frees it.
        /// </summary>
        [DllImport("FlashRender.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CreateFlashRender(IntPtr hwndParent, IntPtr lpMovieFile);
        [DllImport("FlashRender.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void FlashRenderReload(IntPtr pFlash,IntPtr lpMovieFile);


    }
}
