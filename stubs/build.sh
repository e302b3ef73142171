#!/bin/sh
# Builds the native stand-ins in stubs/ into OUTDIR as the lib<name>.so files Mono probes for,
# plus the LD_PRELOAD path shim libpathshim.so.   Usage: stubs/build.sh OUTDIR
set -e
[ -n "$1" ] || { echo "usage: $0 OUTDIR" >&2; exit 2; }
S=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
O=$(cd "$1" && pwd)
build() { gcc -shared -fPIC -O2 -Wl,--hash-style=sysv -o "$O/lib$2.so" "$S/$1" -ldl; }
# Windows-decorated entry points: the placeholder has the same ELF hash, so only its name changes.
unmangle() { LC_ALL=C sed -i "s/$2/$3/g" "$O/$1"; }

build user32.c user32
cp "$O/libuser32.so" "$O/libUser32.so"
cp "$O/libuser32.so" "$O/libshell32.so"
build reglib.c reglib
unmangle libreglib.so _checkRegCocrp4 _checkRegCode@4
build ttsMessageDll.c ttsMessageDll
unmangle libttsMessageDll.so _getErrorIndp012 _getErrorInfo@12
build pathshim.c pathshim
[ -f "$S/ImageEffect.c" ] && build ImageEffect.c ImageEffect
[ -f "$S/swfcombine.c" ] && build swfcombine.c swfcombine
exit 0
