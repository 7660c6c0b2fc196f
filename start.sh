#!/usr/bin/env bash
# Builds the site, starts PostgreSQL with the alert store and its stand-in data, and serves the
# site on 127.0.0.1 through fastcgi-mono-server4 and nginx. The servers keep running after it ends.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9090}"
RUN="${RUN_DIR:-/tmp/alertslog-site}"
mkdir -p "$RUN"

dotnet build "$ROOT/AlertsLog.csproj" -nologo -v q

read -r PG_VERSION PG_CLUSTER _ < <(pg_lsclusters -h | head -1)
pg_ctlcluster "$PG_VERSION" "$PG_CLUSTER" start >/dev/null 2>&1 || true
until su postgres -c "pg_isready -q -h 127.0.0.1"; do sleep 1; done
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname = 'alerts'\"" | grep -q 1 \
  || su postgres -c "psql -qc \"CREATE ROLE alerts LOGIN PASSWORD 'alerts'\""
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname = 'om'\"" | grep -q 1 \
  || su postgres -c "createdb -O alerts om"
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=alerts psql -q -h 127.0.0.1 -U alerts -d om -v ON_ERROR_STOP=1 -f "$ROOT/db/schema.sql" -f "$ROOT/stubs/alerts.sql"

pkill -f "socket=tcp:127.0.0.1:$FASTCGI_PORT" || true
pkill -f "nginx -c $RUN/nginx.conf" || true
sleep 1
setsid nohup fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" \
  > "$RUN/fastcgi.log" 2>&1 < /dev/null &
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log $RUN/nginx-access.log;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"

URL="http://127.0.0.1:$PORT"
for _ in $(seq 1 120); do
  curl -sf -o /dev/null "$URL/Reports/AlertsLog.aspx" && break
  sleep 1
done
curl -sf -o /dev/null "$URL/Reports/AlertsLog.aspx"
echo "Alerts Log: $URL/SignIn.axd?UserId=1&GroupId=1&UserCode=USER1"
