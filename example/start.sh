#!/usr/bin/env bash
# Serves the example site on http://127.0.0.1:PORT/ (8080 unless a port is given): Mono's ASP.NET in
# fastcgi-mono-server4, behind nginx, both on 127.0.0.1 and in the foreground; Ctrl-C or TERM stops both.
# The library is built into example/bin first when it is missing or older than its sources.
set -euo pipefail
port=${1:-8080}
site=$(cd "$(dirname "$0")" && pwd)
repo=$(dirname "$site")
export MONO_IOMAP=all

if [ ! -f "$site/bin/jQueryWebControls.dll" ] || [ -n "$(find "$repo/src" "$repo/stubs" "$repo/jQueryWebControls.csproj" -newer "$site/bin/jQueryWebControls.dll" | head -n 1)" ]; then
    dotnet build "$repo/jQueryWebControls.csproj" -c Release -o "$site/bin" -nologo -v q
fi

tmp=$(mktemp -d)
cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $tmp/body;
    fastcgi_temp_path $tmp/fastcgi;
    proxy_temp_path $tmp/proxy;
    uwsgi_temp_path $tmp/uwsgi;
    scgi_temp_path $tmp/scgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_index Default.aspx;
            fastcgi_pass unix:$tmp/fastcgi.sock;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$tmp/fastcgi.sock" /loglevels=Error &
fastcgi=$!
nginx -c "$tmp/nginx.conf" -g "user $(id -un);" &
web=$!
stop() { kill "$fastcgi" "$web" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$tmp"; }
trap 'stop; exit 0' INT TERM
trap stop EXIT
echo "Serving $site on http://127.0.0.1:$port/"
wait -n "$fastcgi" "$web"
