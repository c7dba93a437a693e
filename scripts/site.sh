#!/usr/bin/env bash
# Starts the site on 127.0.0.1: fastcgi-mono-server4 serving web/, behind nginx with the
# project's own nginx.conf. "site.sh start" runs both in the background, "site.sh stop"
# ends them, "site.sh run" keeps them in the foreground until Ctrl-C.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
PORT=${WELRIRIX_PORT:-8080}
FCGI_PORT=${WELRIRIX_FCGI_PORT:-9000}
RUN=$ROOT/.run
mkdir -p "$RUN/tmp"
sed -e "s#@ROOT@#$ROOT#g" -e "s#@RUN@#$RUN#g" -e "s#@PORT@#$PORT#g" -e "s#@FCGI_PORT@#$FCGI_PORT#g" \
  scripts/nginx.conf > "$RUN/nginx.conf"
start() {
  MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    /printlog=true > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  nginx -c "$RUN/nginx.conf" > "$RUN/nginx.out" 2>&1 &
  echo $! > "$RUN/nginx.pid"
  for i in $(seq 1 60); do
    [ "$(curl -s -o /dev/null -w "%{http_code}" "http://127.0.0.1:$PORT/Scripts/welririx.js")" = 200 ] && break
    sleep 1
  done
  echo "Site running at http://127.0.0.1:$PORT/"
}
stop() {
  for f in nginx fastcgi; do
    [ -f "$RUN/$f.pid" ] && kill "$(cat "$RUN/$f.pid")" 2>/dev/null || true
    rm -f "$RUN/$f.pid"
  done
}
case "${1:-run}" in
  start) stop; start ;;
  stop) stop ;;
  run) stop; start; trap stop EXIT INT TERM; wait ;;
esac
