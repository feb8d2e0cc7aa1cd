#!/bin/bash
# Stand-in for the product's MSI package, run below stubs/winroot.sh. Usage: stubs/msi.sh install|uninstall
# install puts the installer's cua.ini and the built NorriFen.dll, AlleTec.exe, configuration tool,
# agent stand-in and upgrade-tool stand-in into %PROGRAMFILES%\GaldelioUpdateAgent and runs the
# installer with that folder as targetdir, as the MSI's custom action does ("[TARGETDIR]\");
# uninstall runs it with /u.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
target="$PROGRAMFILES/GaldelioUpdateAgent"
mkdir -p "$target"
if [ "$1" = install ]; then
    cp "$top/NorriFen/cua.ini" "$top"/NorriFen/bin/Debug/net48/NorriFen.dll "$top"/AlleTec/bin/Debug/net48/AlleTec.exe* \
        "$top"/MelteMex/bin/Debug/net48/*.dll "$top"/MelteMex/bin/Debug/net48/*.exe* \
        "$top"/stubs/GaldelioUpdateAgent/bin/Debug/net48/GaldelioUpdateAgent.exe \
        "$top"/stubs/GaldelioUpgradeTool/bin/Debug/net48/GaldelioUpgradeTool.exe "$target"
    mono "$top/stubs/installutil/bin/Debug/net48/installutil.exe" "/targetdir=$target//" "$target/NorriFen.dll"
else
    mono "$top/stubs/installutil/bin/Debug/net48/installutil.exe" /u "/targetdir=$target//" "$target/NorriFen.dll"
fi
