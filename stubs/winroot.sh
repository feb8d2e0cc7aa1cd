#!/bin/bash
# Stand-in for a Windows machine's folders. Usage: stubs/winroot.sh ROOT COMMAND [ARGS...]
# Makes below ROOT the folders that the code names, points windir, systemdrive, SystemDrive,
# PROGRAMFILES, ProgramData and tmp at them, puts the stand-ins in stubs/ on PATH and
# LD_LIBRARY_PATH, sets MONO_IOMAP=all for paths with backslashes and LC_ALL=C.UTF-8 for the ANSI code
# page that Mono marshals with, and runs COMMAND.
set -e
mkdir -p "$1"
root=$(cd "$1" && pwd)
stubs=$(cd "$(dirname "$0")" && pwd)
shift
mkdir -p "$root/Windows/INF" "$root/Program Files/GaldelioUpdateAgent" "$root/ProgramData" \
    "$root/Users/Default/AppData/Local/Temp" "$root/Temp"
export windir="$root/Windows" systemdrive="$root" SystemDrive="$root" PROGRAMFILES="$root/Program Files"
export ProgramData="$root/ProgramData" tmp="$root/Temp" MONO_IOMAP=all LC_ALL=C.UTF-8
export PATH="$stubs:$stubs/bin:$PATH" LD_LIBRARY_PATH="$stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
exec "$@"
