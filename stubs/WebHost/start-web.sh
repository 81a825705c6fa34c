#!/usr/bin/env bash
# Stand-in for IIS: serves the web catalogue with Debian's fastcgi-mono-server4 behind nginx on 127.0.0.1.
# PORT (default 5070) is nginx's port, FCGI_PORT (default 9070) the FastCGI one; logs go to RUN_DIR.
# SKIP_BUILD=1 serves the site as last built. The site reads appSettings from AppSettings__Section__Key variables.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/../.." && pwd)
SITE=$ROOT/src/Evmeto.Web.AutomationCatalogue
PORT=${PORT:-5070}
FCGI_PORT=${FCGI_PORT:-9070}
RUN_DIR=${RUN_DIR:-/tmp/evmeto-web-$PORT}
mkdir -p "$RUN_DIR"

if [ "${SKIP_BUILD:-}" != 1 ]; then
    dotnet build "$SITE/Evmeto.Web.AutomationCatalogue.csproj" -nologo -v q
fi

cat > "$RUN_DIR/nginx.conf" <<CONF
daemon off;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $RUN_DIR/nginx-access.log;
    client_body_temp_path $RUN_DIR/body;
    fastcgi_temp_path $RUN_DIR/fastcgi;
    proxy_temp_path $RUN_DIR/proxy;
    uwsgi_temp_path $RUN_DIR/uwsgi;
    scgi_temp_path $RUN_DIR/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF

# Each site compiles its views in its own temporary folder, so two sites of one checkout don't collide.
export TMPDIR="$RUN_DIR/tmp"
mkdir -p "$TMPDIR"

trap 'kill $(jobs -p) 2>/dev/null' EXIT
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" /logfile="$RUN_DIR/fastcgi.log" /loglevels=Standard > "$RUN_DIR/fastcgi.out" 2>&1 &
nginx -c "$RUN_DIR/nginx.conf" &
wait -n
