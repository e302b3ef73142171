/* Stand-in for the Windows libraries user32.dll and shell32.dll.
   SendMessage hands the message to the window through Mono's own
   System.Windows.Forms.XplatUI.SendMessage (embedding API of the mono binary).
   SetCapture / ReleaseCapture do nothing; ExtractIcon returns a blank 32x32 GDI+ bitmap. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>

typedef void *(*fn_t)();
#define SYM(n) ((fn_t)dlsym(RTLD_DEFAULT, n))

static void *send_method;

/* msg and wParam are read as 32-bit ints: C# declares them Int32 or IntPtr. */
int SendMessage(void *hwnd, long msg, long wParam, void *lParam)
{
    void *sd, *cookie, *exc = 0, *res;
    void *h = hwnd, *wp = (void *)(intptr_t)(int)wParam, *lp = lParam;
    int m = (int)msg;
    void *args[4] = { &h, &m, &wp, &lp };
    int r = 0;
    int st;

    cookie = SYM("mono_threads_enter_gc_unsafe_region")(&sd);
    if (!send_method) {
        void *asm_ = SYM("mono_assembly_load_with_partial_name")("System.Windows.Forms", &st);
        void *cls = asm_ ? SYM("mono_class_from_name")(SYM("mono_assembly_get_image")(asm_),
                                                     "System.Windows.Forms", "XplatUI") : 0;
        send_method = cls ? SYM("mono_class_get_method_from_name")(cls, "SendMessage", 4) : 0;
    }
    if (send_method) {
        res = SYM("mono_runtime_invoke")(send_method, (void *)0, args, &exc);
        if (res && !exc)
            r = (int)*(intptr_t *)SYM("mono_object_unbox")(res);
    }
    SYM("mono_threads_exit_gc_unsafe_region")(cookie, &sd);
    return r;
}

void *SetCapture(void *hwnd) { return 0; }
int ReleaseCapture(void) { return 1; }

void *ExtractIcon(int hInst, const char *exePath, int index)
{
    typedef int (*create_t)(int, int, int, int, void *, void **);
    void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY), *bmp = 0;
    create_t create = lib ? (create_t)dlsym(lib, "GdipCreateBitmapFromScan0") : 0;
    int st = create ? create(32, 32, 0, 0x26200A, 0, &bmp) : -1;
    if (st == 18) { /* GdiplusNotInitialized: nothing in System.Drawing has run yet */
        struct { unsigned ver; void *cb; int nothread, nocodecs; } in = { 1, 0, 0, 0 };
        unsigned long token;
        ((int (*)(unsigned long *, void *, void *))dlsym(lib, "GdiplusStartup"))(&token, &in, 0);
        st = create(32, 32, 0, 0x26200A, 0, &bmp);
    }
    return st == 0 ? bmp : 0;
}
