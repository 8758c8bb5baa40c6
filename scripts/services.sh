#!/usr/bin/env bash
# Starts the hosts' stand-ins if they are not running: CUPS with a PDF queue as the default printer,
# and the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1.
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)

# Printer: CUPS + cups-pdf, a queue named PDF as the default printer; every printed job lands as a
# PDF file in /var/spool/cups-pdf/ANONYMOUS (cups-pdf's default would be each user's ~/PDF).
sed -i 's|^#\?Out .*|Out /var/spool/cups-pdf/ANONYMOUS|' /etc/cups/cups-pdf.conf
if ! pgrep -x cupsd >/dev/null; then cupsd; sleep 1; fi
if ! lpstat -p PDF >/dev/null 2>&1; then
  lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
fi
lpadmin -d PDF

# SQL Server stand-in.
if [ -f "$root/stubs/SqlServer/start.sh" ]; then bash "$root/stubs/SqlServer/start.sh"; fi
exit 0
