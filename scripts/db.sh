#!/usr/bin/env bash
# MariaDB of the project: its own data folder (.data/mariadb), listening on 127.0.0.1:$DB_PORT only.
#   scripts/db.sh start   start the server (once) and load db/*.sql and stubs/**/*.sql into the database dbo
#   scripts/db.sh load    drop and load the database dbo again
#   scripts/db.sh stop    stop the server
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
data="$root/.data/mariadb"
port="${DB_PORT:-3307}"
sock="$data/mysqld.sock"
client() { mariadb --socket="$sock" -uroot "$@"; }

load() {
  client -e "DROP DATABASE IF EXISTS dbo; CREATE DATABASE dbo CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'escheduler'@'127.0.0.1' IDENTIFIED BY 'escheduler';
    GRANT ALL ON dbo.* TO 'escheduler'@'127.0.0.1';"
  for f in $(ls "$root"/db/*.sql | sort) $(find "$root/stubs" -name '*.sql' | sort); do
    client dbo < "$f" || { echo "db: loading $f failed" >&2; exit 1; }
  done
  echo "db: loaded"
}

start() {
  if [ ! -d "$data/mysql" ]; then
    mkdir -p "$data"
    mariadb-install-db --no-defaults --datadir="$data" --user="$(id -un)" --auth-root-authentication-method=socket >/dev/null
  fi
  if ! client -e "select 1" >/dev/null 2>&1; then
    mariadbd --no-defaults --datadir="$data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 \
      --pid-file="$data/mysqld.pid" --log-error="$data/error.log" --user="$(id -un)" \
      --default-time-zone=+00:00 --character-set-server=utf8mb4 >/dev/null 2>&1 &
    for i in $(seq 1 60); do client -e "select 1" >/dev/null 2>&1 && break; sleep 0.5; done
    client -e "select 1" >/dev/null || { echo "db: MariaDB did not start, see $data/error.log" >&2; exit 1; }
  fi
  load
}

stop() {
  if [ -f "$data/mysqld.pid" ]; then
    kill "$(cat "$data/mysqld.pid")" 2>/dev/null || true
    for i in $(seq 1 60); do [ -f "$data/mysqld.pid" ] || break; sleep 0.5; done
  fi
  echo "db: stopped"
}

case "${1:-start}" in
  start) start ;;
  load) load ;;
  stop) stop ;;
  *) echo "usage: $0 start|load|stop" >&2; exit 2 ;;
esac
