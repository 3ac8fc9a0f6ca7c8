#!/usr/bin/env bash
# Stand-in for the module's serial line: a virtual serial cable made of two joined
# pseudo-terminals. It builds libptyioctl.so beside this script (LD_PRELOAD it into the program:
# Mono can't open a pty as a serial port without it), then joins with socat
#   the program's end   $PROGRAM_TTY, default /dev/ttyUSB42 (Mono lists /dev/ttyUSB* names)
#   the module's end    $MODULE_TTY,  default /tmp/ttl2eth-module-tty (for stubs/module)
# Usage: bash stubs/vcable/vcable.sh         build, then run the cable until stopped
#        bash stubs/vcable/vcable.sh build   only build the library
# Never point either end at /dev/ttyS*: those are this machine's own lines.
set -e
here=$(cd "$(dirname "$0")" && pwd)
gcc -shared -fPIC -O2 -o "$here/libptyioctl.so" "$here/ptyioctl.c" -ldl
[ "${1:-}" = build ] && exit 0
exec socat "PTY,link=${PROGRAM_TTY:-/dev/ttyUSB42},raw,echo=0" "PTY,link=${MODULE_TTY:-/tmp/ttl2eth-module-tty},raw,echo=0"
