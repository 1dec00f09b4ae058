#!/usr/bin/env bash
# ./site.sh start|stop|test: builds, creates the database, serves the site on http://127.0.0.1:8080/
set -e
cd "$(dirname "$0")"
root=$PWD run=$PWD/.run

start() {
    dotnet build src -v q -nologo
    [ -d src/node_modules ] || (cd src && npm ci --no-audit --no-fund)
    [ -f src/App_Data/MvcDemo.db ] || sqlite3 src/App_Data/MvcDemo.db < src/App_Data/schema.sql
    mkdir -p "$run"
    LD_LIBRARY_PATH="$root/src/bin" MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 > "$run/mono.log" 2>&1 &
    echo $! > "$run/mono.pid"
    sed "s#@RUN@#$run#g; s#@ROOT@#$root/src#g" nginx.conf > "$run/nginx.conf"
    nginx -c "$run/nginx.conf"
    for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/ && return; sleep 1; done
    echo "the site did not answer" >&2; return 1
}

stop() {
    for p in nginx mono; do [ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null; rm -f "$run/$p.pid"; done
    return 0
}

case "$1" in
    start) start ;;
    stop) stop ;;
    test)
        stop; start; trap stop EXIT
        dotnet build tests -v q -nologo
        mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/HelloWorld.Tests.dll ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
