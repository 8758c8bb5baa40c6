#!/usr/bin/env bash
# Builds, starts the stand-ins and runs the tests (net48 xunit under Mono, headless under Xvfb).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
bash scripts/build.sh
bash scripts/services.sh
export MONO_IOMAP=all
# No X input method: Mono's XIM filter crashed the test host (XFilterEvent) once in CI; tests type no text.
export MONO_WINFORMS_XIM_STYLE=disabled
# Mono's file dialogs open in the last folder an earlier run kept in ~/.mono/mwf_config; a folder since removed (an old
# checkout) stops the dialog on a message box, so the tests start without it.
rm -f "$HOME/.mono/mwf_config"
xvfb-run -a dotnet test tests/Tests.csproj --no-build -nologo "$@"
