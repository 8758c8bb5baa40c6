#!/usr/bin/env bash
# Starts one of the programs as users run it: bash scripts/start.sh LabInfoSystem|AlleNia|PeldeRia|CustomPrintTemplate
# (the stand-ins are started first if they are not running; the program runs from bin/).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
prog=${1:-LabInfoSystem}
bash "$root/scripts/services.sh"
cd "$root/bin"
export MONO_IOMAP=all
exec mono "$prog.exe"
