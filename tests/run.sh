#!/bin/bash
# Builds the solution and runs every test under mono and Xvfb.
# The runner is copied beside the tests so that Application.StartupPath is the folder
# that holds the program's data files.
set -e
cd "$(dirname "$0")/.."
dotnet build all.slnx -v q -nologo
OUT=tests/bin/Debug/net48
cp -f "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* $OUT/
cd $OUT
MONO_IOMAP=all LANG=C.UTF-8 xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe Tests.dll -parallel none "$@"
