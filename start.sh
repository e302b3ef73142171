#!/bin/sh
# Starts the built program under Mono with the stand-ins of stubs/ (see README.md).
D=$(cd "$(dirname "$0")" && pwd)
OUT="$D/src/PhotoSlip/bin/Debug/net48"
export MONO_IOMAP=all LD_PRELOAD="$OUT/libpathshim.so" PATH="$D/stubs:$PATH"
exec mono "$OUT/PhotoSlip.exe" "$@"
