#!/usr/bin/env bash
# Builds every part and runs the tests under Mono (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Solmetia.slnx -nologo -v q
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
cd tests/bin/Debug/net48
mono "$runner" Tests.dll -parallel none "$@"
