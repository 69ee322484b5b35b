#!/usr/bin/env bash
# Builds everything, starts the database and the site (scripts/start.sh) when they aren't running yet, runs the tests,
# and stops what it started.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
cd "$root"
dotnet build eScheduler.sln -nologo -v q
if [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:${SITE_PORT:-8080}/User/LoginForm.aspx || true)" != "200" ]; then
  trap 'bash scripts/start.sh stop' EXIT
  bash scripts/start.sh
fi
dotnet test tests/eScheduler.Tests.csproj --no-build -nologo
