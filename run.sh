#!/bin/bash
# Builds and starts the site: fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
#   ./run.sh start [port]   (default 8080; the FastCGI port is port+1000)
#   ./run.sh stop
#   ./run.sh test           (builds and runs the tests under tests/)
# SITE_DIR and RUN_DIR may point at another copy of the site and another run folder (the tests do).
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
SITE_DIR="${SITE_DIR:-$ROOT/site}"
RUN_DIR="${RUN_DIR:-$ROOT/run}"
PORT="${2:-8080}"
FCGI_PORT=$((PORT + 1000))

stop() {
    for p in nginx fastcgi; do
        if [ -f "$RUN_DIR/$p.pid" ]; then kill "$(cat "$RUN_DIR/$p.pid")" 2>/dev/null || true; rm -f "$RUN_DIR/$p.pid"; fi
    done
}

case "${1:-start}" in
stop) stop; exit 0 ;;
test)
    flock /tmp/telrinia-build.lock dotnet build "$ROOT/tests/TelriNia.Tests/TelriNia.Tests.csproj" -nologo -v q -clp:ErrorsOnly
    exec mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
        "$ROOT/tests/TelriNia.Tests/bin/TelriNia.Tests.dll" -noshadow -parallel none ;;
start) ;;
*) echo "usage: $0 start [port] | stop | test" >&2; exit 2 ;;
esac

stop
if [ -z "$NO_BUILD" ]; then flock /tmp/telrinia-build.lock dotnet build "$ROOT/TelriNia.Web.csproj" -nologo -v q -clp:ErrorsOnly; fi
if [ ! -f "$SITE_DIR/App_Data/TelriNia.db" ]; then
    sqlite3 "$SITE_DIR/App_Data/TelriNia.db" < "$SITE_DIR/App_Data/TelriNia.sql"
fi
mkdir -p "$RUN_DIR/tmp" "$SITE_DIR/Cache" "$SITE_DIR/Upload" "$SITE_DIR/App_Data/Backup"
cat > "$RUN_DIR/nginx.conf" <<CONF
worker_processes 1;
user $(id -un) $(id -gn);
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $RUN_DIR/nginx-access.log;
    client_body_temp_path $RUN_DIR/tmp;
    fastcgi_temp_path $RUN_DIR/tmp;
    proxy_temp_path $RUN_DIR/tmp;
    uwsgi_temp_path $RUN_DIR/tmp;
    scgi_temp_path $RUN_DIR/tmp;
    client_max_body_size 60m;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE_DIR;
        location / {
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
export MONO_IOMAP=all
nohup fastcgi-mono-server4 /applications=/:"$SITE_DIR"/ /socket=tcp:127.0.0.1:$FCGI_PORT \
    > "$RUN_DIR/fastcgi.log" 2>&1 &
echo $! > "$RUN_DIR/fastcgi.pid"
nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR" -e "$RUN_DIR/nginx-error.log"
for i in $(seq 1 60); do
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/Test/T.aspx" || true)
    if [ "$code" != "000" ] && [ "$code" != "502" ]; then break; fi
    sleep 1
done
echo "TelriNia runs at http://127.0.0.1:$PORT/"
