#!/usr/bin/env bash
# Starts the login site on 127.0.0.1: nginx serves the static files and passes the pages to
# mono-fastcgi-server4, which runs the site's assembly from site/bin (build it first, see README).
# Settings: PORT (nginx, default 8080), FCGI_PORT (the Mono server, default PORT + 1).
# Stops both on Ctrl+C or SIGTERM.
set -eu
site=$(cd "$(dirname "$0")/site" && pwd)
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-$((port + 1))}
run=$(mktemp -d "${TMPDIR:-/tmp}/exmonitor-site.XXXXXX")
chmod 755 "$run"

cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log $run/access.log;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location = / { return 302 /Login.aspx; }
        location ~ \.aspx\$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi_port;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$fcgi_port" /printlog=False > "$run/mono.log" 2>&1 &
mono_pid=$!
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
nginx_pid=$!
trap 'kill $nginx_pid $mono_pid 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "Login site: http://127.0.0.1:$port/Login.aspx (logs in $run)"
wait $nginx_pid
