#!/usr/bin/env bash
# Serves the example site at http://127.0.0.1:8080/ : Debian's fastcgi-mono-server4 on 127.0.0.1:9000
# behind nginx on 127.0.0.1:8080. Ctrl-C stops both.
set -eu
site=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$site")

need() { command -v "$1" >/dev/null || { echo "$1 is missing: apt-get install $2" >&2; exit 1; }; }
need dotnet "the .NET SDK"
need mono mono-complete
need fastcgi-mono-server4 mono-fastcgi-server4
need nginx nginx-light

dotnet build "$root/src/ObviVia.csproj" -c Release -o "$site/bin" -nologo -v quiet
rm -rf "$site/aspnet_client"
cp -r "$root/aspnet_client" "$site/aspnet_client"

run=$(mktemp -d)
mkdir -p "$run/body" "$run/fastcgi" "$run/proxy" "$run/uwsgi" "$run/scgi"
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
daemon off;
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
    listen 127.0.0.1:8080;
    root $site;
    index Default.aspx;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_index Default.aspx;
    }
  }
}
CONF

stop() {
  trap - INT TERM EXIT
  kill $mono_pid $nginx_pid 2>/dev/null || true
  wait 2>/dev/null || true
  rm -rf "$run"
}
trap stop INT TERM EXIT

cd "$site"
# The licensing engine ends the licence folder path with a backslash.
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
mono_pid=$!
nginx -c "$run/nginx.conf" &
nginx_pid=$!
echo "Serving http://127.0.0.1:8080/ (Ctrl-C stops)"
wait $mono_pid $nginx_pid
