#!/bin/sh
# Stand-in for SumatraPDF.exe, the PDF viewer (another program) that the LIS starts for Help > Contents
# (MDIParent.ShowWindowOfPDF: Help\SumatraPDF.exe "<application folder>\Help\LDMS-en.pdf" or LDMS.pdf).
# Installed as bin/Help/SumatraPDF.exe by stubs/Makefile. It shows the pages of the PDF it is given in a window:
# poppler's pdftoppm renders them, ImageMagick's display shows them (Debian packages poppler-utils, imagemagick).
pdf=$(printf '%s' "$1" | tr '\\' /)
dir=$(mktemp -d)
trap 'rm -rf "$dir"' EXIT
pdftoppm -png -r 72 "$pdf" "$dir/page" || exit 1
display -title "$(basename "$pdf")" "$dir"/page*.png
