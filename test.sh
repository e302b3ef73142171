#!/bin/sh
# Builds the program, its stand-ins and the tests, and runs the tests under Xvfb (see README.md).
set -e
D=$(cd "$(dirname "$0")" && pwd)
sh "$D/stubs/build.sh" "$D/stubs/bin"
export MONO_IOMAP=all LD_PRELOAD="$D/stubs/bin/libpathshim.so" PATH="$D/stubs:$PATH"
exec xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test "$D/tests/PhotoSlip.Tests" "$@"
