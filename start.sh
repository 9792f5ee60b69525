#!/usr/bin/env bash
# Builds the site and serves src/ on 127.0.0.1:$PORT (8080 by default) with fastcgi-mono-server4
# behind nginx, until stopped. MEDICAL_DATA names the folder of the database and the log
# (src/App_Data by default); the database is made from src/App_Data/schema.sql when it is missing.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
SITE="$ROOT/src"
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-$((PORT + 1000))}"
export MEDICAL_DATA="${MEDICAL_DATA:-$SITE/App_Data}"
mkdir -p "$MEDICAL_DATA"
RUN="$(mktemp -d)"
chmod 755 "$RUN"
dotnet build "$SITE/site.csproj" -nologo -v q > "$RUN/build.log" || { cat "$RUN/build.log" >&2; exit 1; }
cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index default.aspx;
        location = /error { rewrite ^ /error/default.aspx last; }
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
EOF
fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/fastcgi.log" 2>&1 &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
echo "http://127.0.0.1:$PORT/"
wait
