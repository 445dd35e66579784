#!/usr/bin/env bash
# bash site.sh test: installs what is missing, builds, starts MariaDB, the Mono FastCGI server and
#                    nginx on 127.0.0.1, runs every test, stops them; ends on "N passed, N failed".
# bash site.sh run:  starts the site for use, prints the sign-in URL and a seeded member.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
DB_PORT=$(grep -o 'Port=[0-9]*' site/web.config | cut -d= -f2)
SITE_URL=http://127.0.0.1:8080

install() {
    local need=""
    for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server mariadb-client unixodbc odbc-mariadb "$@"; do
        dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
    done
    if [ -n "$need" ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
    fi
}

build() {
    dotnet build Site.csproj -nologo -v q
}

stop() {
    [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
    [ -f "$RUN/fcgi.pid" ] && kill "$(cat "$RUN/fcgi.pid")" 2>/dev/null || true
    mariadb-admin --socket="$RUN/db.sock" shutdown 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/fcgi.pid"
}

start() {
    stop
    mkdir -p "$RUN/nginx-tmp"
    if [ ! -d "$RUN/db/mysql" ]; then
        mariadb-install-db --user=root --datadir="$RUN/db" --auth-root-authentication-method=socket >"$RUN/db-install.log"
    fi
    mariadbd --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --port="$DB_PORT" --bind-address=127.0.0.1 \
        --pid-file="$RUN/db.pid" --log-error="$RUN/db.log" --character-set-server=utf8mb4 &
    for _ in $(seq 60); do mariadb-admin --socket="$RUN/db.sock" ping >/dev/null 2>&1 && break; sleep 1; done
    mariadb --socket="$RUN/db.sock" < db/site.sql
    fastcgi-mono-server4 /applications=/:"$ROOT/site" /socket=tcp:127.0.0.1:9000 >"$RUN/fcgi.log" 2>&1 &
    echo $! > "$RUN/fcgi.pid"
    nginx -p "$ROOT" -c nginx.conf &
    for _ in $(seq 120); do curl -s -o /dev/null "$SITE_URL/member/app/logout.aspx" && break; sleep 1; done
}

case "${1:-}" in
test)
    install chromium curl
    build
    trap stop EXIT
    start
    (cd tests && npm ci --silent --no-audit --no-fund)
    status=0
    (cd tests && SITE_URL=$SITE_URL DB_SOCKET="$RUN/db.sock" node --test --test-concurrency=1 \
        --test-reporter=spec --test-reporter-destination=stdout \
        --test-reporter=tap --test-reporter-destination="$RUN/tests.tap") || status=$?
    echo "$(grep -m1 '^# pass' "$RUN/tests.tap" | cut -d' ' -f3) passed, $(grep -m1 '^# fail' "$RUN/tests.tap" | cut -d' ' -f3) failed"
    exit $status
    ;;
run)
    install curl
    build
    trap stop EXIT
    start
    echo "Sign in at $SITE_URL/member/app/logout.aspx as demo / demo123 (Ctrl-C stops the site)"
    wait
    ;;
*)
    echo "usage: bash site.sh test|run" >&2
    exit 2
    ;;
esac
