/* LD_PRELOAD path shim: Windows paths for libgdiplus. libgdiplus opens image files with fopen,
   which MONO_IOMAP does not reach; this fopen turns every '\' into '/' before the real fopen. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

FILE *fopen(const char *path, const char *mode)
{
    static FILE *(*real)(const char *, const char *);
    char *p, *c;
    FILE *f;
    if (!real)
        real = (FILE *(*)(const char *, const char *))dlsym(RTLD_NEXT, "fopen");
    if (!path || !strchr(path, '\\') || !(p = strdup(path)))
        return real(path, mode);
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    f = real(p, mode);
    free(p);
    return f;
}
