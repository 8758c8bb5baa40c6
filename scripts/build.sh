#!/usr/bin/env bash
# Builds the native stand-ins (stubs/, gcc) and the solution into bin/.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
if [ -f stubs/Makefile ]; then make -s -C stubs; fi
dotnet build LIS.sln -nologo -v q -clp:ErrorsOnly
