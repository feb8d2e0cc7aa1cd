#!/bin/bash
# Builds the three parts, the stand-ins in stubs/ and the tests, then runs the tests under Xvfb
# below a new root folder of stubs/winroot.sh.
set -e
cd "$(dirname "$0")"
mkdir -p stubs/bin
gcc -shared -fPIC -o stubs/bin/libkernel32.so stubs/kernel32.c
gcc -shared -fPIC -o stubs/bin/libuser32.so stubs/user32.c
dotnet build tests/Tests.csproj
stubs/winroot.sh "$(mktemp -d)" xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/Tests.dll
