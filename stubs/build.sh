#!/bin/sh
# Builds the native stand-ins in stubs/ into OUTDIR as the lib<name>.so files Mono probes for,
# plus the LD_PRELOAD path shim libpathshim.so.   Usage: stubs/build.sh OUTDIR
# Each library is written beside its target and renamed over it, so a program that has the old
# one loaded keeps it intact; an up-to-date library is left alone.
set -e
[ -n "$1" ] || { echo "usage: $0 OUTDIR" >&2; exit 2; }
S=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
O=$(cd "$1" && pwd)
# cc SOURCE NAME [OLD NEW]: builds lib NAME; a Windows-decorated entry point (with '@', which the
# linker takes for a symbol version) is linked under a placeholder of the same length and ELF
# hash, whose name is then swapped for the real one.
cc() {
    [ "$O/lib$2.so" -nt "$S/$1" ] && [ "$O/lib$2.so" -nt "$S/build.sh" ] && return 0
    gcc -shared -fPIC -O2 -Wl,--hash-style=sysv -o "$O/lib$2.so.tmp" "$S/$1" -ldl
    [ -z "$3" ] || LC_ALL=C sed -i "s/$3/$4/g" "$O/lib$2.so.tmp"
    mv -f "$O/lib$2.so.tmp" "$O/lib$2.so"
}
# same SOURCE-NAME NAME: the library under a second name.
same() {
    [ "$O/lib$2.so" -nt "$O/lib$1.so" ] && return 0
    cp "$O/lib$1.so" "$O/lib$2.so.tmp"
    mv -f "$O/lib$2.so.tmp" "$O/lib$2.so"
}

cc user32.c user32
same user32 User32
same user32 shell32
cc reglib.c reglib _checkRegCocrp4 _checkRegCode@4
cc ttsMessageDll.c ttsMessageDll _getErrorIndp012 _getErrorInfo@12
cc pathshim.c pathshim
cc ImageEffect.c ImageEffect
cc swfcombine.c swfcombine
exit 0
