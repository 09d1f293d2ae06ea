#!/bin/bash
# Builds the site and serves it at http://127.0.0.1:8080/ until stopped.
set -e
cd "$(dirname "$0")"
xbuild /nologo /v:quiet src/SyteNix.Example13/SyteNix.Example13.csproj >/dev/null
fastcgi-mono-server4 /applications=/:"$PWD/src/SyteNix.Example13" /socket=tcp:127.0.0.1:9000 & fcgi=$!
nginx -p "$PWD" -c nginx.conf & web=$!
trap 'kill $fcgi $web; wait' EXIT
trap exit INT TERM
wait
