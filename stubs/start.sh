#!/bin/sh
# Builds and starts the program here, on Linux with Mono, with the stand-ins of stubs/ for
# Windows and the phone: sh stubs/start.sh
set -e
cd "$(dirname "$0")/.."
dotnet build -v q stubs/System.Management
dotnet build -v q src
. stubs/env.sh
out=src/bin/Debug/net48
mkdir -p "$out/adb"
cp stubs/fastboot.exe "$out/adb/fastboot.exe"
cd "$out"
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a mono cylaTia.exe
fi
exec mono cylaTia.exe
