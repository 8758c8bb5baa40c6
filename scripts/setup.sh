#!/usr/bin/env bash
# Installs what the build, the programs and the tests need (Debian packages; NuGet packages come with the build).
set -euo pipefail
PKGS="mono-devel xvfb xauth libgdiplus cups cups-bsd printer-driver-cups-pdf socat fonts-wqy-zenhei fonts-dejavu-core gcc make poppler-utils trayer imagemagick"
missing=""
for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -q
  apt-get install -y -q $missing
fi
