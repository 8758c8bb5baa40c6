#!/bin/sh
# Stand-in for the serial cable between AlleNia and the analyser stand-in: a socat pty pair.
#   sh stubs/analyser/pty-cable.sh [COMn] [dir]
# makes <dir>/lis-COMn (AlleNia's end: start AlleNia with LIS_COMn set to it, see
# stubs/comm/midcomm.c) and <dir>/analyser-COMn (for `analyser -d`), and leaves socat running
# in the background (its pid in <dir>/pty-COMn.pid).
com=${1:-COM1}
dir=${2:-/tmp}
socat pty,raw,echo=0,link="$dir/lis-$com" pty,raw,echo=0,link="$dir/analyser-$com" &
echo $! > "$dir/pty-$com.pid"
for i in 1 2 3 4 5 6 7 8 9 10; do [ -e "$dir/analyser-$com" ] && break; sleep 0.2; done
echo "export LIS_$com=$dir/lis-$com"
echo "stubs/analyser/out/analyser -d $dir/analyser-$com <file>..."
