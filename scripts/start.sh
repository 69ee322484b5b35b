#!/usr/bin/env bash
# Starts the program on this machine: MariaDB (scripts/db.sh), fastcgi-mono-server4 with the site (/) and the ERP
# stand-in (/erp, when built), and nginx in front of them on 127.0.0.1:$SITE_PORT.
#   scripts/start.sh         build, start everything, print the sign-in address
#   scripts/start.sh stop    stop what it started
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.data/run"
port="${SITE_PORT:-8080}"
fcgi_port="${FCGI_PORT:-9000}"
mkdir -p "$run" /tmp/escheduler/mail /tmp/escheduler/idm

stop() {
  for name in nginx fastcgi; do
    if [ -f "$run/$name.pid" ]; then kill "$(cat "$run/$name.pid")" 2>/dev/null || true; rm -f "$run/$name.pid"; fi
  done
  "$root/scripts/db.sh" stop
}

if [ "${1:-}" = "stop" ]; then stop; exit 0; fi

cd "$root"
dotnet build eScheduler.sln -nologo -v q
"$root/scripts/db.sh" start

apps="/:$root/site/"
[ -d "$root/stubs/erp/bin" ] && apps="$apps,/erp:$root/stubs/erp/"

nohup fastcgi-mono-server4 --applications="$apps" --socket=tcp:127.0.0.1:$fcgi_port \
  --logfile="$run/fastcgi.log" --printlog > "$run/fastcgi.out" 2>&1 &
echo $! > "$run/fastcgi.pid"

cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/body; fastcgi_temp_path $run/fastcgi; proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi; scgi_temp_path $run/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$port;
    root $root/site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fcgi_port;
    }
  }
}
CONF
nginx -c "$run/nginx.conf" -e "$run/nginx-error.log"

for i in $(seq 1 120); do
  code=$(curl -s -o "$run/first-response.html" -w "%{http_code}" "http://127.0.0.1:$port/User/LoginForm.aspx" || true)
  [ "$code" = "200" ] && break
  sleep 1
done
[ "$code" = "200" ] || { echo "start: the site did not answer (see $run/fastcgi.out)" >&2; exit 1; }
echo "eScheduler is running. Sign in at http://127.0.0.1:$port/User/LoginForm.aspx (user demo, company 100)"
