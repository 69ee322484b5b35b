#!/usr/bin/env bash
# Installs what the build, the database and the site need (Debian 12). Safe to run twice.
set -euo pipefail
pkgs="mono-complete mono-fastcgi-server4 nginx-light mariadb-server"
missing=""
for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO="sudo"
  export DEBIAN_FRONTEND=noninteractive
  $SUDO apt-get update -q
  $SUDO apt-get install -y -q --no-install-recommends $missing
  # the packages start their own services; the project starts its own on 127.0.0.1
  $SUDO systemctl stop mariadb nginx >/dev/null 2>&1 || $SUDO service mariadb stop >/dev/null 2>&1 || true
  $SUDO service nginx stop >/dev/null 2>&1 || true
fi
echo "install: done"
