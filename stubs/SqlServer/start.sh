#!/usr/bin/env bash
# Starts the SQL Server stand-in (stubs/SqlServer) in the background when nothing listens on its port:
# builds it if needed, creates the QuavitoLis database from bin/Data/QuavitoLis.sql (or the source copy in
# 009_QuavitoDAL/AppFiles/Data) when the database is new, and waits until the port accepts connections.
# Environment: LIS_SQL_PORT (1433), LIS_SQL_DATA (/var/tmp/lis-sqlserver), LIS_SQL_LOG (<data>/server.log).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
port=${LIS_SQL_PORT:-1433}
data=${LIS_SQL_DATA:-/var/tmp/lis-sqlserver}
log=${LIS_SQL_LOG:-$data/server.log}
mkdir -p "$data"

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if listening; then exit 0; fi

dll="$here/bin/Release/net10.0/SqlServerStandIn.dll"
newest=$(find "$here" -name '*.cs' -newer "$dll" 2>/dev/null | head -1 || true)
if [ ! -f "$dll" ] || [ -n "$newest" ] || [ "$here/SqlServer.csproj" -nt "$dll" ]; then
  dotnet build "$here/SqlServer.csproj" -c Release -nologo -v q -clp:ErrorsOnly
fi

script="$root/bin/Data/QuavitoLis.sql"
[ -f "$script" ] || script="$root/009_QuavitoDAL/AppFiles/Data/QuavitoLis.sql"
args=(--port "$port" --data "$data")
if [ -f "$script" ]; then args+=(--init "QuavitoLis=$script"); fi

nohup dotnet "$dll" "${args[@]}" >>"$log" 2>&1 </dev/null &
for _ in $(seq 1 600); do
  if listening; then echo "SQL Server stand-in on 127.0.0.1:$port (data $data, log $log)"; exit 0; fi
  sleep 0.2
done
echo "SQL Server stand-in did not start; see $log" >&2
tail -20 "$log" >&2
exit 1
