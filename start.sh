#!/usr/bin/env bash
# Builds the program, starts the virtual serial line (/dev/ttyUSB7, shown as COM7) with the
# device stand-in on its far end, and runs the program under Mono in run/ (its working folder,
# holding the COM7 link and the settings file), under xvfb-run where there is no display.
# Stops what it started when the program exits. Run as root (the link in /dev).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
dotnet build src/SELDALIX.csproj -nologo -v q
mkdir -p stubs/bin run
cc -shared -fPIC -o stubs/bin/ptyioctl.so stubs/ptyioctl.c -ldl
rm -f run/device
socat pty,raw,echo=0,link=/dev/ttyUSB7 pty,raw,echo=0,link="$root/run/device" &
line=$!
trap 'kill $line ${device:-} 2>/dev/null' EXIT
while [ ! -e run/device ]; do sleep 0.1; done
python3 stubs/device.py run/device &
device=$!
ln -sfn /dev/ttyUSB7 run/COM7
# First start: the saved settings point at COM7 and reopen it, as after a session that ended connected.
[ -e run/SELDALIX.ini ] || printf '[MB]\nportName=COM7\nunitConnect=True\n' > run/SELDALIX.ini
cd run
export MONO_IOMAP=all LD_PRELOAD="$root/stubs/bin/ptyioctl.so"
if [ -n "${DISPLAY:-}" ]; then
    mono "$root/src/bin/Debug/net48/SELDALIX.exe"
else
    xvfb-run -a -s "-screen 0 1024x768x24" mono "$root/src/bin/Debug/net48/SELDALIX.exe"
fi
# File > (language) restarts the program as a new process: keep the line up while one runs.
while pgrep -f "$root/src/bin/Debug/net48/SELDALIX.exe" >/dev/null; do sleep 1; done
