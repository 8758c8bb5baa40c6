#!/usr/bin/env bash
# Runs an installer custom action (002 Chinese / 013 English) as Windows Installer would, through the host
# stand-in stubs/InstallerHost (bin/InstallerHost.exe), against a target folder laid out as the installed program:
#   <target>/LabInfoSystem/   a copy of bin/ (the program files; the custom action and PublicAction load from here)
#   <target>/Data/            the database folder (the install's backup of QuavitoLis lands here)
#   <target>/LabInfoSystem/{A9D456A0-...}.*  the previous version's settings files the install merges in
#   <target>/LabInfoSystem/TemplateUpgrade/NewTemplate/  the print templates the setup ships
# and the SQL Server stand-in on 127.0.0.1:$LIS_SQL_PORT (data $LIS_SQL_DATA), started if it is not running.
# Usage: bash scripts/install.sh [English|Chinese] [uninstall]
# Environment: LIS_INSTALL_DIR (/var/tmp/lis-install-<language>), LIS_SQL_PORT (1433), LIS_SQL_DATA.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
lang=${1:-English}
case "$lang" in English|Chinese) ;; *) echo "usage: $0 [English|Chinese] [uninstall]" >&2; exit 2 ;; esac
target=${LIS_INSTALL_DIR:-/var/tmp/lis-install-$(echo "$lang" | tr A-Z a-z)}
port=${LIS_SQL_PORT:-1433}
action="$target/LabInfoSystem/${lang}VersionCustomAction.dll"
export MONO_IOMAP=all

if [ "${2:-}" = uninstall ]; then
  mono "$root/bin/InstallerHost.exe" "$action" "$target" /u
  cat "$target/Setup.log"
  exit 0
fi

[ -f "$root/bin/InstallerHost.exe" ] || bash "$root/scripts/build.sh"
LIS_SQL_PORT=$port bash "$root/stubs/SqlServer/start.sh"

rm -rf "$target"
mkdir -p "$target/Data"
app="$target/LabInfoSystem"
cp -a "$root/bin" "$app"
rm -f "$app"/LIS.Tests.* "$app"/Licence.ini "$app"/*.log "$app"/mono_crash.*
# Windows file names ignore case; the custom actions write LabInfosystem and labinfosystem too.
ln -s LabInfoSystem "$target/LabInfosystem"
ln -s LabInfoSystem "$target/labinfosystem"
# Every program of the installed copy, and the installer, talk to the stand-in on $port.
sed -i "s/127\.0\.0\.1,1433/127.0.0.1,$port/" "$app"/*.config

# The previous version's files, as an upgrade leaves them: settings a user changed.
guid="{A9D456A0-8CCA-41D2-A669-69421F3328B7}"
for kind in Sample Full Custom; do
  cfg="$app/Config/$kind"
  sed '0,/<IsRemember>true</s//<IsRemember>false</; /<ControlName>Owner</,/<DefaultValue \/>/s|<DefaultValue />|<DefaultValue>Clinic A</DefaultValue>|' \
    "$cfg/BaseInforMation.config" >"$cfg/$guid.BaseInforMation.config"
  sed 's|<InspectLayout>[^<]*<|<InspectLayout>RightMidLeft<|; s|<HighResultText>[^<]*<|<HighResultText>HH<|' \
    "$cfg/DefaultConfig.config" >"$cfg/$guid.DefaultConfig.config"
done
sed 's|key="ConfigFile" value="[^"]*"|key="ConfigFile" value="Full"|' "$app/LabInfoSystem.exe.config" >"$app/$guid.LabInfoSystem.exe.config"
sed 's|key="SameSampleNoSave" value="[^"]*"|key="SameSampleNoSave" value="FALSE"|; s|key="DisplayRecvData" value="[^"]*"|key="DisplayRecvData" value="FALSE"|' \
  "$app/AlleNia.exe.config" >"$app/$guid.AlleNia.exe.config"
sed 's/isDefault="1" reportName="Three_InspectReport"/isDefault="0" reportName="Three_InspectReport"/' \
  "$app/Config/Print/TemplateConfig.xml" >"$app/Config/Print/$guid.TemplateConfig.xml"

# The templates the setup ships (the print templates of bin/; info.xls, info-en.xls: empty placeholders of its
# template info workbooks). No PrintTemplate/Version.xml, so the install copies them instead of running
# TemplateUpgrade.exe (another program, not rebuilt).
new="$app/TemplateUpgrade/NewTemplate"
mkdir -p "$new/Chinese" "$new/English"
cp -a "$root/bin/PrintTemplate/English/." "$new/English/"
cp -a "$root/bin/PrintTemplate/English/." "$new/Chinese/"
: >"$new/Chinese/info.xls"
: >"$new/English/info-en.xls"

mono "$root/bin/InstallerHost.exe" "$action" "$target"
echo "--- $target/Setup.log"
cat "$target/Setup.log"
echo "--- $app/Licence.ini"
cat "$app/Licence.ini"
