#!/usr/bin/env bash
# Builds everything, starts the database (when it isn't running yet), runs the tests, and stops what it started.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
cd "$root"
dotnet build eScheduler.sln -nologo -v q
sock="$root/.data/mariadb/mysqld.sock"
if mariadb --socket="$sock" -uroot -e "select 1" >/dev/null 2>&1; then
  scripts/db.sh load
else
  trap 'scripts/db.sh stop' EXIT
  scripts/db.sh start
fi
dotnet test tests/eScheduler.Tests.csproj --no-build -nologo
