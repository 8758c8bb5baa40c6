#!/usr/bin/env bash
# Builds, starts the stand-ins and runs the tests (net48 xunit under Mono, headless under Xvfb).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
bash scripts/build.sh
bash scripts/services.sh
export MONO_IOMAP=all
xvfb-run -a dotnet test tests/Tests.csproj --no-build -nologo "$@"
