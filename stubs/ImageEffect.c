/* Stand-in for the Windows library ImageEffect.dll (photo effects used by ThreadBmp.GetEffectPic).
 * Every entry point gets the image path as a zero-terminated UTF-16 string, decodes it with
 * libgdiplus (loaded with dlopen; GDI+ is already started by the managed side), computes the
 * filter into a new 32bpp ARGB buffer and returns buffer, width, height, stride (w*4) and the
 * GDI+ PixelFormat 0x26200A (Format32bppArgb). If the file cannot be decoded the outputs are left
 * untouched. The caller wraps the buffer in a Bitmap and copies it before returning, on the same
 * thread, so each thread keeps its last buffer and frees it at its next call.
 * Build: gcc -shared -fPIC -O2 ImageEffect.c -o libImageEffect.so (no extra libraries). */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define FMT_ARGB32 0x26200A
/* libgdiplus appends private fields after the public GDI+ BitmapData; pad generously. */
typedef struct { uint32_t w, h; int32_t stride, fmt; void *scan0; uintptr_t reserved, priv[30]; } BitmapData;
typedef struct { int32_t x, y, w, h; } GpRect;

static __thread uint32_t *last_buf; /* previous result of this thread */

static void *gdip(const char *name)
{
    static void *lib;
    if (!lib) lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
    if (!lib) lib = dlopen("libgdiplus.so", RTLD_LAZY);
    return lib ? dlsym(lib, name) : NULL;
}

/* Decodes the UTF-16 path into a malloc'd copy of its pixels as 0xAARRGGBB; NULL on failure. */
static uint32_t *load(const uint16_t *path, int *w, int *h)
{
    int (*fromFile)(const uint16_t *, void **) = gdip("GdipCreateBitmapFromFile");
    int (*getW)(void *, uint32_t *) = gdip("GdipGetImageWidth");
    int (*getH)(void *, uint32_t *) = gdip("GdipGetImageHeight");
    int (*lock)(void *, const GpRect *, uint32_t, int32_t, BitmapData *) = gdip("GdipBitmapLockBits");
    int (*unlock)(void *, BitmapData *) = gdip("GdipBitmapUnlockBits");
    int (*dispose)(void *) = gdip("GdipDisposeImage");
    uint16_t *p; uint32_t *px = NULL, uw = 0, uh = 0; size_t n = 0, i; void *bmp = NULL;
    BitmapData bd; GpRect r;
    if (!path || !fromFile || !getW || !getH || !lock || !unlock || !dispose) return NULL;
    while (path[n]) n++;
    if (!(p = malloc((n + 1) * 2))) return NULL;
    for (i = 0; i <= n; i++) p[i] = path[i] == '\\' ? '/' : path[i];
    if (fromFile(p, &bmp) == 0 && bmp) {
        getW(bmp, &uw); getH(bmp, &uh);
        r.x = r.y = 0; r.w = (int32_t)uw; r.h = (int32_t)uh;
        if (uw && uh && lock(bmp, &r, 1 /* ImageLockModeRead */, FMT_ARGB32, &bd) == 0) {
            if ((px = malloc((size_t)uw * uh * 4)))
                for (i = 0; i < uh; i++)
                    memcpy(px + i * uw, (char *)bd.scan0 + (size_t)i * bd.stride, (size_t)uw * 4);
            unlock(bmp, &bd);
        }
        dispose(bmp);
    }
    free(p);
    *w = (int)uw; *h = (int)uh;
    return px;
}

static void give(uint32_t *px, int w, int h, void **buf, int *pw, int *ph, int *stride, int *fmt)
{
    free(last_buf);
    last_buf = px;
    *buf = px; *pw = w; *ph = h; *stride = w * 4; *fmt = FMT_ARGB32;
}

static int clamp(int v) { return v < 0 ? 0 : v > 255 ? 255 : v; }
static uint32_t pack(uint32_t a, int r, int g, int b)
{ return (a & 0xFF000000u) | (uint32_t)clamp(r) << 16 | (uint32_t)clamp(g) << 8 | (uint32_t)clamp(b); }
#define R(p) ((int)((p) >> 16 & 255))
#define G(p) ((int)((p) >> 8 & 255))
#define B(p) ((int)((p) & 255))
#define LUM(p) ((R(p) * 299 + G(p) * 587 + B(p) * 114) / 1000)
static uint32_t hash(uint32_t x) { x ^= x >> 16; x *= 0x7feb352dU; x ^= x >> 15; x *= 0x846ca68bU; return x ^ (x >> 16); }

/* Applies a 256-entry table to R, G and B of every pixel. */
static void map(uint32_t *px, int n, const int *t)
{ for (int i = 0; i < n; i++) px[i] = pack(px[i], t[R(px[i])], t[G(px[i])], t[B(px[i])]); }

#define PROLOGUE int w, h; uint32_t *px = load(in, &w, &h); if (!px) return
#define ARGS const uint16_t *in, void **buf, int *pw, int *ph, int *stride, int *fmt
#define GIVE give(px, w, h, buf, pw, ph, stride, fmt)

/* Gray: luminance 0.299 R + 0.587 G + 0.114 B. */
void ImageEffect_ImageGray(ARGS)
{
    PROLOGUE;
    for (int i = 0; i < w * h; i++) { int l = LUM(px[i]); px[i] = pack(px[i], l, l, l); }
    GIVE;
}

/* GrayFilm: black-and-white film look: luminance, contrast raised by 30 % around mid-gray,
 * plus fixed (position-seeded) film grain of +-12 levels. */
void ImageEffect_ImageGrayFilm(ARGS)
{
    PROLOGUE;
    for (int i = 0; i < w * h; i++) {
        int l = (LUM(px[i]) - 128) * 13 / 10 + 128 + (int)(hash((uint32_t)i) % 25) - 12;
        px[i] = pack(px[i], l, l, l);
    }
    GIVE;
}

/* Convolution helper: out = c + k * (4c - up - down - left - right) / 2 with clamped edges. With
 * k = 2 this is the classic sharpen kernel [0 -1 0; -1 5 -1; 0 -1 0]; k < 0 smooths. */
static void laplace(uint32_t *px, int w, int h, int k)
{
    uint32_t *s = malloc((size_t)w * h * 4);
    if (!s) return;
    memcpy(s, px, (size_t)w * h * 4);
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) {
            uint32_t c = s[y * w + x], u = s[(y ? y - 1 : 0) * w + x], d = s[(y < h - 1 ? y + 1 : y) * w + x];
            uint32_t l = s[y * w + (x ? x - 1 : 0)], r = s[y * w + (x < w - 1 ? x + 1 : x)];
#define LAP(C) (C(c) + k * (4 * C(c) - C(u) - C(d) - C(l) - C(r)) / 2)
            px[y * w + x] = pack(c, LAP(R), LAP(G), LAP(B));
        }
    free(s);
}

/* Sharpen(x): Laplacian sharpening of strength x (see laplace; x = 2 gives the 5/-1 kernel). */
void ImageEffect_ImageSharpen(ARGS, int x) { PROLOGUE; laplace(px, w, h, x); GIVE; }

/* Laplacian_Color: the colour edge map 4c - neighbours, offset to mid-gray. */
void ImageEffect_ImageLaplacian_Color(ARGS)
{
    PROLOGUE;
    uint32_t *o = malloc((size_t)w * h * 4);
    if (o) { memcpy(o, px, (size_t)w * h * 4); laplace(o, w, h, 2);
        for (int i = 0; i < w * h; i++) /* laplace(2) = c + L, so L = o - c */
            px[i] = pack(px[i], R(o[i]) - R(px[i]) + 128, G(o[i]) - G(px[i]) + 128, B(o[i]) - B(px[i]) + 128);
        free(o); }
    GIVE;
}

/* Box(x): box blur with a (2x+1) x (2x+1) window (radius x), edges clamped; two separable passes. */
static void box(uint32_t *px, int w, int h, int rad)
{
    uint32_t *s = malloc((size_t)w * h * 4);
    if (!s || rad < 1) { free(s); return; }
    for (int pass = 0; pass < 2; pass++) {
        memcpy(s, px, (size_t)w * h * 4);
        int n = pass ? h : w, lines = pass ? w : h;
        for (int ln = 0; ln < lines; ln++)
            for (int i = 0; i < n; i++) {
                int sr = 0, sg = 0, sb = 0;
                for (int j = i - rad; j <= i + rad; j++) {
                    int jj = j < 0 ? 0 : j >= n ? n - 1 : j;
                    uint32_t p = pass ? s[jj * w + ln] : s[ln * w + jj];
                    sr += R(p); sg += G(p); sb += B(p);
                }
                int d = 2 * rad + 1, at = pass ? i * w + ln : ln * w + i;
                px[at] = pack(px[at], sr / d, sg / d, sb / d);
            }
    }
    free(s);
}
void ImageEffect_ImageBox(ARGS, int x) { PROLOGUE; box(px, w, h, x); GIVE; }

/* Lowpass: 3x3 box blur. */
void ImageEffect_ImageLowpass(ARGS) { PROLOGUE; box(px, w, h, 1); GIVE; }

/* Rand(x, y): random noise: y percent of the pixels (chosen by a fixed seed, so repeatable) get
 * a gray offset drawn uniformly from [-x/2, x/2] added to R, G and B. */
void ImageEffect_ImageRand(ARGS, int x, int y)
{
    PROLOGUE;
    for (int i = 0; i < w * h; i++) {
        uint32_t r = hash((uint32_t)i * 2654435761u + 12345u);
        if ((int)(r % 100) >= y || x <= 0) continue;
        int d = (int)((r >> 8) % (uint32_t)(x + 1)) - x / 2;
        px[i] = pack(px[i], R(px[i]) + d, G(px[i]) + d, B(px[i]) + d);
    }
    GIVE;
}

/* Linear(x): linear contrast stretch: the darkest x percent and the brightest x percent of all
 * channel values are clipped and the range between is stretched linearly to 0..255. */
void ImageEffect_ImageLinear(ARGS, int x)
{
    PROLOGUE;
    long hist[256] = {0}, n = 3L * w * h, cut = n * (x < 0 ? 0 : x > 49 ? 49 : x) / 100, c = 0;
    int lo = 0, hi = 255, t[256];
    for (int i = 0; i < w * h; i++) { hist[R(px[i])]++; hist[G(px[i])]++; hist[B(px[i])]++; }
    while (lo < 255 && (c += hist[lo]) <= cut) lo++;
    for (c = 0; hi > 0 && (c += hist[hi]) <= cut; ) hi--;
    if (hi <= lo) { lo = 0; hi = 255; }
    for (int v = 0; v < 256; v++) t[v] = clamp((v - lo) * 255 / (hi - lo));
    map(px, w * h, t);
    GIVE;
}

/* Gamma(x): gamma correction with gamma x: out = 255 * (in / 255) ^ (1 / x), so x > 1 brightens
 * the midtones (x <= 0 is taken as 1). The x-th root is found by bisection, avoiding libm. */
void ImageEffect_ImageGamma(ARGS, int x)
{
    PROLOGUE;
    int t[256];
    if (x < 1) x = 1;
    for (int v = 0; v < 256; v++) {
        double lo = 0, hi = 1, target = v / 255.0;
        for (int it = 0; it < 40; it++) {
            double m = (lo + hi) / 2, p = 1;
            for (int k = 0; k < x; k++) p *= m;
            if (p < target) lo = m; else hi = m;
        }
        t[v] = (int)(lo * 255 + 0.5);
    }
    map(px, w * h, t);
    GIVE;
}

/* ColorMask(rgb): lays a half-transparent mask of colour 0xRRGGBB over the picture:
 * out = (in + mask) / 2 per channel. */
void ImageEffect_ImageColorMask(ARGS, uint32_t x)
{
    PROLOGUE;
    int mr = x >> 16 & 255, mg = x >> 8 & 255, mb = x & 255;
    for (int i = 0; i < w * h; i++)
        px[i] = pack(px[i], (R(px[i]) + mr) / 2, (G(px[i]) + mg) / 2, (B(px[i]) + mb) / 2);
    GIVE;
}
