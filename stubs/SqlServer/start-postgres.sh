#!/usr/bin/env bash
# Starts the PostgreSQL server that the SQL Server stand-in hands on to: loopback only, port
# ${BELTERIA_PG_PORT:-55432}, login belteria/belteria, loaded once with sample.sql beside this file.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${BELTERIA_PG_PORT:-55432}
bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
data=${BELTERIA_PG_DATA:-/tmp/belteria-pg-$port}
export PGPASSWORD=belteria
"$bin/pg_isready" -q -h 127.0.0.1 -p "$port" && exit 0
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
fresh=
if [ ! -f "$data/PG_VERSION" ]; then
  mkdir -p "$data"; [ "$(id -u)" = 0 ] && chown postgres "$data"
  echo belteria > "$data.pw"; chmod 644 "$data.pw"
  as_pg "$bin/initdb" -D "$data" -U belteria -A scram-sha-256 --pwfile="$data.pw" >/dev/null
  rm -f "$data.pw"; fresh=1
fi
as_pg "$bin/pg_ctl" -D "$data" -w -l "$data/server.log" -o "-c listen_addresses=127.0.0.1 -p $port -k /tmp" start >/dev/null
[ -n "$fresh" ] && psql -q -h 127.0.0.1 -p "$port" -U belteria -d postgres -v ON_ERROR_STOP=1 -f "$here/sample.sql" >/dev/null
exit 0
