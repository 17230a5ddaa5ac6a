#!/bin/bash
# Serves 001_ASP on http://127.0.0.1:$PORT/: fastcgi-mono-server4 behind nginx; ends both when it is ended.
set -eu
cd "$(dirname "$0")/001_ASP"
PORT=${PORT:-8080} FASTCGI_PORT=${FASTCGI_PORT:-9000} CONF=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$CONF"' EXIT
trap exit INT TERM
cat > "$CONF/nginx.conf" <<END
daemon off;
pid $CONF/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$PORT;
    root $PWD;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_index Default.aspx;
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
END
fastcgi-mono-server4 /applications=/:$PWD /socket=tcp:127.0.0.1:$FASTCGI_PORT &
nginx -c "$CONF/nginx.conf" &
wait
