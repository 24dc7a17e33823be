#!/usr/bin/env bash
# Sets up what the library needs, run as root from anywhere: Mono and PostgreSQL (installed when missing), a scratch
# PostgreSQL cluster in $QURAN_PG_DIR (/tmp/quran-pg) with db/*.sql loaded, and the SQL Server stand-in (stubs/SqlServer)
# in front of it on 127.0.0.1:$QURAN_SQL_PORT (14333), and the search indexes in each application folder given as an argument
# ($QURAN_APP_DIR, /tmp/quran-app/, by default). Running it again stops what the previous run started and starts afresh.
set -euo pipefail
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
dir=${QURAN_PG_DIR:-/tmp/quran-pg}
sqlport=${QURAN_SQL_PORT:-14333}
[ $# -gt 0 ] || set -- "${QURAN_APP_DIR:-/tmp/quran-app/}"
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

missing=""
command -v mono >/dev/null || missing="mono-complete"
ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1 || missing="$missing postgresql"
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
bin=$(dirname "$(ls /usr/lib/postgresql/*/bin/initdb | sort -V | tail -1)")
pg() { runuser -u postgres -- "$bin/$@"; }

# stop what an earlier run started
if [ -f "$dir/stub.pid" ] && grep -qs SqlServer "/proc/$(cat "$dir/stub.pid")/cmdline"; then
    kill "$(cat "$dir/stub.pid")"; while up "$sqlport"; do sleep 0.2; done
fi
if [ -f "$dir/data/postmaster.pid" ]; then pg pg_ctl -D "$dir/data" -m fast -w stop >/dev/null || true; fi
rm -rf "$dir"
if up "$sqlport"; then echo "port $sqlport is taken by another program" >&2; exit 1; fi

# the cluster: 127.0.0.1 only, a free port, its own socket folder
install -d -o postgres "$dir" "$dir/sock"
pgport=15432; while up $pgport; do pgport=$((pgport + 1)); done
pg initdb -D "$dir/data" -U postgres -A trust -E UTF8 --no-locale >/dev/null
pg pg_ctl -D "$dir/data" -l "$dir/postgres.log" -w -o "-c listen_addresses=127.0.0.1 -p $pgport -k $dir/sock" start >/dev/null
psql() { "$bin/psql" -X -q -h 127.0.0.1 -p "$pgport" -U postgres -v ON_ERROR_STOP=1 "$@"; }
psql -d postgres -c "create database quran encoding 'UTF8' template template0"
for f in schema procedures data; do
    if [ -f "$root/db/$f.sql" ]; then psql -d quran -f "$root/db/$f.sql" >/dev/null; fi
done

# the search indexes
dotnet build "$root/db/Indexer" -c Release -nologo -v q >"$dir/build.log" 2>&1 || { cat "$dir/build.log" >&2; exit 1; }
for app in "$@"; do mkdir -p "$app"; done
dotnet "$root/db/Indexer/bin/Release/net10.0/Indexer.dll" "Host=127.0.0.1;Port=$pgport;Database=quran;Username=postgres" "$@"

# the SQL Server stand-in
dotnet build "$root/stubs/SqlServer" -c Release -nologo -v q >"$dir/build.log" 2>&1 || { cat "$dir/build.log" >&2; exit 1; }
nohup dotnet "$root/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll" --port "$sqlport" \
    --pg "Host=127.0.0.1;Port=$pgport;Database=quran;Username=postgres" >"$dir/stub.log" 2>&1 </dev/null &
echo $! >"$dir/stub.pid"
for _ in $(seq 150); do
    if up "$sqlport"; then echo "SQL Server stand-in on 127.0.0.1:$sqlport, PostgreSQL on 127.0.0.1:$pgport ($dir)"; exit 0; fi
    if ! kill -0 "$(cat "$dir/stub.pid")" 2>/dev/null; then break; fi
    sleep 0.2
done
echo "the SQL Server stand-in did not start:" >&2; cat "$dir/stub.log" >&2; exit 1
