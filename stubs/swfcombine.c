/* Stand-in for the Windows library swfcombine.dll (DllImport "swfcombine.dll", entry swfcombine_Win).
 * Packs the folder that ConverterSwf writes (TempFolder: app.swf, cfg.xml, library.xml, asset/...)
 * into one uncompressed SWF: app.swf's tags, plus cfg.xml, progress.swf (when present), every
 * file library.xml lists and, with Is_watermark 1, the watermark image, each embedded as
 * DefineBinaryData and bound to a class name by SymbolClass. A CWS app.swf is inflated with zlib,
 * opened with dlopen. Returns 0 on success, non-zero when an input is missing or the output fails.
 * Build: gcc -shared -fPIC -O2 stubs/swfcombine.c -o libswfcombine.so */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <dirent.h>
#include <strings.h>
#include <dlfcn.h>

/* Marshalled layout of FunDLL.SwfCombineArg under Mono (checked: size 6188, ByValTStr = 1024
 * bytes of UTF-8, NUL-terminated, zero-filled). */
typedef struct {
    char outFileName[1024];
    int32_t swf_Width, swf_Height, swf_Frame, module_Width, module_Height;
    uint32_t swf_backcolor;
    int32_t Is_watermark, Is_ExpirationReminder, Is_package, Dynamictime;
    char waterlink[1024], TempFolder[1024], watermarkFileName[1024], tooltipFileName[1024], lastSlideFileName[1024];
    uint32_t current_UTCTime;
} SwfCombineArg;

enum { E_ARG = 1, E_APP, E_CFG, E_LIB, E_LISTED, E_WATERMARK, E_OUT };
#define FIRST_ID 20000

/* Windows paths: '\' becomes '/'. */
static void winpath(char *dst, const char *src, size_t n)
{
    size_t i;
    for (i = 0; i + 1 < n && src[i]; i++) dst[i] = src[i] == '\\' ? '/' : src[i];
    dst[i] = 0;
}

/* Reads a whole file. Windows names are case-insensitive, so when the exact name is missing the
 * last path component is matched without case (library.xml may say Transition0.swf for the
 * file ConverterSwf wrote as transition0.swf). */
static unsigned char *load(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) {
        char dir[2048], alt[2304]; const char *base = strrchr(path, '/');
        struct dirent *e; DIR *d;
        if (!base) { strcpy(dir, "."); base = path; } else { snprintf(dir, sizeof dir, "%.*s", (int)(base - path), path); base++; }
        if (!(d = opendir(dir[0] ? dir : "/"))) return NULL;
        while ((e = readdir(d)) && !f)
            if (!strcasecmp(e->d_name, base)) { snprintf(alt, sizeof alt, "%s/%s", dir, e->d_name); f = fopen(alt, "rb"); }
        closedir(d);
        if (!f) return NULL;
    }
    unsigned char *p = NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (*len = ftell(f)) >= 0 && fseek(f, 0, SEEK_SET) == 0
        && (p = malloc(*len + 1)) && fread(p, 1, *len, f) != (size_t)*len) { free(p); p = NULL; }
    if (p) p[*len] = 0;
    fclose(f);
    return p;
}

static void u16(FILE *o, unsigned v) { fputc(v & 255, o); fputc((v >> 8) & 255, o); }
static void u32(FILE *o, uint32_t v) { u16(o, v & 0xffff); u16(o, v >> 16); }
static void taghdr(FILE *o, unsigned code, uint32_t len)
{
    if (len < 63) u16(o, code << 6 | len); else { u16(o, code << 6 | 63); u32(o, len); }
}

/* One DefineBinaryData (87) tag with the file's bytes; the name joins the SymbolClass list. */
typedef struct { char **names; int n; } Syms;
static int embed(FILE *o, const char *path, const char *cls, Syms *s)
{
    long len; unsigned char *p = load(path, &len);
    if (!p) return -1;
    taghdr(o, 87, (uint32_t)len + 6); u16(o, FIRST_ID + s->n); u32(o, 0);
    fwrite(p, 1, len, o); free(p);
    s->names = realloc(s->names, (s->n + 1) * sizeof *s->names);
    s->names[s->n++] = strdup(cls);
    return 0;
}

static void symbolclass(FILE *o, Syms *s)
{
    uint32_t len = 2; int i;
    for (i = 0; i < s->n; i++) len += 2 + strlen(s->names[i]) + 1;
    taghdr(o, 76, len); u16(o, s->n);
    for (i = 0; i < s->n; i++) { u16(o, FIRST_ID + i); fwrite(s->names[i], 1, strlen(s->names[i]) + 1, o); }
}

/* Value of attribute name="..." inside [el, end), XML entities decoded. */
static int attr(const char *el, const char *end, const char *name, char *out, size_t n)
{
    char key[32]; const char *p; size_t k = 0;
    snprintf(key, sizeof key, " %s=\"", name);
    if (!(p = strstr(el, key)) || p > end) return -1;
    for (p += strlen(key); *p && *p != '"' && k + 1 < n; k++) {
        static const char *ent[] = { "&amp;&", "&lt;<", "&gt;>", "&quot;\"", "&apos;'" };
        int i, m = 0;
        for (i = 0; i < 5 && !m; i++) {
            size_t l = strlen(ent[i]) - 1;
            if (!strncmp(p, ent[i], l)) { out[k] = ent[i][l]; p += l; m = 1; }
        }
        if (!m) out[k] = *p++;
    }
    out[k] = 0;
    return 0;
}

/* End of the tag at t (0 at End or at a broken tag); its code goes to *code. */
static long nexttag(const unsigned char *p, long n, long t, unsigned *code)
{
    if (t + 2 > n) return 0;
    unsigned c = p[t] | p[t + 1] << 8; long len = c & 63, body = t + 2;
    if (len == 63) {
        if (body + 4 > n) return 0;
        len = p[body] | p[body + 1] << 8 | p[body + 2] << 16 | (long)p[body + 3] << 24; body += 4;
    }
    *code = c >> 6;
    return *code == 0 || body + len > n ? 0 : body + len;
}

/* Inflates a CWS file with zlib's uncompress, found at run time. */
static unsigned char *inflate_cws(unsigned char *p, long *len)
{
    typedef int (*uncomp_t)(unsigned char *, unsigned long *, const unsigned char *, unsigned long);
    void *z = dlopen("libz.so.1", RTLD_NOW); uncomp_t un = z ? (uncomp_t)dlsym(z, "uncompress") : NULL;
    unsigned long full = p[4] | p[5] << 8 | p[6] << 16 | (unsigned long)p[7] << 24, got = full - 8;
    unsigned char *q = un && full > 8 ? malloc(full) : NULL;
    if (q && un(q + 8, &got, p + 8, *len - 8) == 0) { memcpy(q, "FWS", 3); memcpy(q + 3, p + 3, 5); *len = got + 8; }
    else { free(q); q = NULL; }
    if (z) dlclose(z);
    return q;
}

int swfcombine_Win(SwfCombineArg *a)
{
    char tmp[1024], out[1024], part[1040], path[2304], file[1024], cls[512];
    long applen, liblen; unsigned char *app, *lib; FILE *o; Syms s = { NULL, 0 };
    int rc = 0, i;
    if (!a) return E_ARG;
    winpath(tmp, a->TempFolder, sizeof tmp); winpath(out, a->outFileName, sizeof out);
    if (!tmp[0] || !out[0]) return E_ARG;

    snprintf(path, sizeof path, "%s/app.swf", tmp);
    if (!(app = load(path, &applen)) || applen < 21) { free(app); return E_APP; }
    if (app[0] == 'C' && app[1] == 'W' && app[2] == 'S') {
        unsigned char *q = inflate_cws(app, &applen); free(app);
        if (!(app = q)) return E_APP;
    }
    if (memcmp(app, "FWS", 3)) { free(app); return E_APP; }
    long pos = 8 + (5 + 4 * (app[8] >> 3) + 7) / 8;          /* after the frame RECT */
    if (pos + 4 > applen) { free(app); return E_APP; }
    unsigned rate = app[pos] | app[pos + 1] << 8, frames = app[pos + 2] | app[pos + 3] << 8;
    pos += 4;

    snprintf(path, sizeof path, "%s/library.xml", tmp);
    if (!(lib = load(path, &liblen))) { free(app); return E_LIB; }
    snprintf(part, sizeof part, "%s.part", out);      /* renamed to out when complete */
    if (!(o = fopen(part, "wb"))) { free(app); free(lib); return E_OUT; }

    /* Header: version at least 9 (DefineBinaryData / SymbolClass), frame RECT in twips. */
    uint32_t w = a->swf_Width > 0 ? a->swf_Width * 20u : 0, h = a->swf_Height > 0 ? a->swf_Height * 20u : 0;
    unsigned nb = 1, bits[4] = { 0, w, 0, h }, k; unsigned char rect[17] = { 0 }; int bit = 5;
    while (nb < 31 && ((w > h ? w : h) >> (nb - 1))) nb++;
    rect[0] = nb << 3;
    for (i = 0; i < 4; i++)
        for (k = nb; k-- > 0; bit++) if (bits[i] >> k & 1) rect[bit / 8] |= 0x80 >> (bit % 8);
    fwrite("FWS", 1, 3, o); fputc(app[3] < 9 ? 9 : app[3], o); u32(o, 0);
    fwrite(rect, 1, (bit + 7) / 8, o);
    u16(o, a->swf_Frame > 0 ? (unsigned)a->swf_Frame << 8 : rate); u16(o, frames);

    /* Tags of app.swf: FileAttributes (69) must come first, before the background. */
    long t, end; unsigned code;
    for (t = pos; (end = nexttag(app, applen, t, &code)) > 0; t = end)
        if (code == 69) { fwrite(app + t, 1, end - t, o); break; }
    taghdr(o, 9, 3);
    fputc(a->swf_backcolor >> 16 & 255, o); fputc(a->swf_backcolor >> 8 & 255, o); fputc(a->swf_backcolor & 255, o);

    snprintf(path, sizeof path, "%s/cfg.xml", tmp);
    if (embed(o, path, "Config", &s)) rc = E_CFG;
    snprintf(path, sizeof path, "%s/progress.swf", tmp);
    if (!rc) embed(o, path, "Progress", &s);
    /* library.xml: <lib ...><bytearray file="asset/..." class="Slide1" /><sound file=... class=... /></lib> */
    for (char *el = strchr((char *)lib, '<'); el && !rc; el = strchr(el + 1, '<')) {
        char *gt = strchr(el, '>');
        if (!gt) break;
        if (attr(el, gt, "file", file, sizeof file) || attr(el, gt, "class", cls, sizeof cls)) continue;
        winpath(file, file, sizeof file);
        snprintf(path, sizeof path, "%s/%s", tmp, file);
        if (embed(o, path, cls, &s)) rc = E_LISTED;
    }
    if (!rc && a->Is_watermark == 1) {
        winpath(path, a->watermarkFileName, sizeof path);
        if (!path[0] || embed(o, path, "Watermark", &s)) rc = E_WATERMARK;
    }

    /* app.swf's own tags, without FileAttributes, SetBackgroundColor and End. The SymbolClass
     * goes just before the first ShowFrame, after any DoABC of frame one. */
    int bound = 0;
    for (t = pos; !rc && (end = nexttag(app, applen, t, &code)) > 0; t = end) {
        if (code == 1 && !bound) { symbolclass(o, &s); bound = 1; }
        if (code != 69 && code != 9) fwrite(app + t, 1, end - t, o);
    }
    if (!rc && !bound) symbolclass(o, &s);
    if (!rc) taghdr(o, 0, 0);

    long total = ftell(o);
    if (!rc && (total < 0 || fseek(o, 4, SEEK_SET))) rc = E_OUT;
    if (!rc) u32(o, (uint32_t)total);
    if (ferror(o) && !rc) rc = E_OUT;
    if (fclose(o) && !rc) rc = E_OUT;
    if (!rc && rename(part, out)) rc = E_OUT;
    if (rc) remove(part);
    for (i = 0; i < s.n; i++) free(s.names[i]);
    free(s.names); free(app); free(lib);
    return rc;
}
