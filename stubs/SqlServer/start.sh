#!/usr/bin/env bash
# Starts the SQL Server stand-in (stubs/SqlServer) in the background: builds it if needed, creates the QuavitoLis
# database from Quavito.DAL/AppFiles/Data/QuavitoLis.sql (or its copy in bin/Data) when the database is new or
# older than the script, and waits until the port accepts connections. A server this script started earlier
# is left running, unless its build or the database script has changed since (then it is restarted by its pid).
# Environment: LIS_SQL_PORT (1433), LIS_SQL_DATA (/var/tmp/lis-sqlserver), LIS_SQL_LOG (<data>/server.log).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
port=${LIS_SQL_PORT:-1433}
data=${LIS_SQL_DATA:-/var/tmp/lis-sqlserver}
log=${LIS_SQL_LOG:-$data/server.log}
pidfile="$data/server-$port.pid"
dll="$here/bin/Release/net10.0/SqlServerStandIn.dll"
mkdir -p "$data"

script="$root/Quavito.DAL/AppFiles/Data/QuavitoLis.sql"
[ -f "$script" ] || script="$root/bin/Data/QuavitoLis.sql"
db="$data/QuavitoLis.db"

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }

newest=$(find "$here" -name '*.cs' -newer "$dll" 2>/dev/null | head -1 || true)
needbuild=0
if [ ! -f "$dll" ] || [ -n "$newest" ] || [ "$here/SqlServer.csproj" -nt "$dll" ]; then needbuild=1; fi
stale=0
if [ -f "$script" ] && [ -f "$db" ] && [ "$script" -nt "$db" ]; then stale=1; fi

if listening; then
  if [ -f "$pidfile" ] && { [ $needbuild = 1 ] || [ $stale = 1 ] || [ "$dll" -nt "$pidfile" ]; }; then
    pid=$(cat "$pidfile")
    if grep -q SqlServerStandIn "/proc/$pid/cmdline" 2>/dev/null; then kill "$pid"; else exit 0; fi
    for _ in $(seq 1 50); do listening || break; sleep 0.2; done
  else
    exit 0
  fi
fi

if [ $needbuild = 1 ]; then dotnet build "$here/SqlServer.csproj" -c Release -nologo -v q -clp:ErrorsOnly; fi
if [ $stale = 1 ]; then rm -f "$db" "$db-wal" "$db-shm"; fi

args=(--port "$port" --data "$data")
if [ -f "$script" ]; then args+=(--init "QuavitoLis=$script"); fi
nohup dotnet "$dll" "${args[@]}" >>"$log" 2>&1 </dev/null &
echo $! >"$pidfile"
for _ in $(seq 1 600); do
  if listening; then echo "SQL Server stand-in on 127.0.0.1:$port (data $data, log $log)"; exit 0; fi
  sleep 0.2
done
echo "SQL Server stand-in did not start; see $log" >&2
tail -20 "$log" >&2
exit 1
