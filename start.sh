#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:$PORT/ (8080 when unset): builds it, makes its database from
# the schema when there is none, and runs mono-fastcgi-server4 behind nginx with their
# configuration and logs in a run folder. Ctrl-C stops both.
#   PORT  the port (8080)         SITE  the site folder (JobApplication.UI/site)
#   RUN   the run folder (run/)   NO_BUILD=1 skips the build
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
PORT="${PORT:-8080}"
SITE="$(cd "${SITE:-$here/JobApplication.UI/site}" && pwd)"
RUN="${RUN:-$here/run}"
mkdir -p "$RUN" "$SITE/App_Data"
RUN="$(cd "$RUN" && pwd)"

if [ "${NO_BUILD:-}" != 1 ]; then
  dotnet build "$here/JobApplication.UI/JobApplication.UI.csproj" -nologo -v q
fi

if [ ! -f "$SITE/App_Data/JobApplication.db" ]; then
  python3 -c 'import sqlite3, sys; sqlite3.connect(sys.argv[1]).executescript(open(sys.argv[2]).read())' \
    "$SITE/App_Data/JobApplication.db" "$here/JobApplication.Business/db/JobApplication.sql"
fi

# mono-fastcgi-server4 listens on a free port of its own, which only nginx calls.
FASTCGI_PORT="$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')"

cat > "$RUN/nginx.conf" <<NGINX
worker_processes 1;
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    index Default.aspx;
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
NGINX

export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" \
  /logfile="$RUN/fastcgi.log" /loglevels=Standard > "$RUN/fastcgi.out" 2>&1 &
mono_pid=$!
nginx -c "$RUN/nginx.conf" -p "$RUN" > "$RUN/nginx.out" 2>&1 &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid 2>/dev/null; wait 2>/dev/null' INT TERM EXIT

echo "JobApplication runs on http://127.0.0.1:$PORT/ (Ctrl-C stops it)"
wait
