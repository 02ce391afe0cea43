#!/usr/bin/env bash
# MariaDB for the usage-report tool: tools/UsageReport/db.sh start | stop
#   start: a fresh server on 127.0.0.1:3306, data under .run/mariadb in the repo, with the database
#          and user that App.config names and the tables of schema.sql.
#   stop:  stops it.
# MySql.Data 6.9 cannot read the NULL collation ids that MariaDB 10.10+ lists; the old_mode
# NO_NULL_COLLATION_IDS lists ids instead.
set -euo pipefail
cd "$(dirname "$0")/../.."
STATE=$PWD/.run
DATA=$STATE/mariadb
SOCK=$DATA/mariadb.sock

stop() {
    if [ -e "$STATE/mariadb.pid" ]; then
        kill "$(cat "$STATE/mariadb.pid")" 2>/dev/null || true
        for _ in $(seq 1 60); do kill -0 "$(cat "$STATE/mariadb.pid")" 2>/dev/null || break; sleep 0.5; done
        rm -f "$STATE/mariadb.pid"
    fi
}

start() {
    stop
    rm -rf "$DATA" && mkdir -p "$DATA"
    mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DATA/data" \
        --auth-root-authentication-method=normal --skip-test-db > "$STATE/mariadb-install.log" 2>&1
    setsid mariadbd --no-defaults --user="$(id -un)" --datadir="$DATA/data" --socket="$SOCK" \
        --bind-address=127.0.0.1 --port=3306 --pid-file="$DATA/mariadbd.pid" \
        --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS \
        > "$STATE/mariadb.log" 2>&1 < /dev/null &
    echo $! > "$STATE/mariadb.pid"
    for _ in $(seq 1 120); do
        mariadb --no-defaults --socket="$SOCK" -uroot -e "SELECT 1" > /dev/null 2>&1 && break
        sleep 0.5
    done
    mariadb --no-defaults --socket="$SOCK" -uroot <<'SQL'
CREATE DATABASE usagereport;
CREATE USER 'report'@'localhost' IDENTIFIED BY 'report';
CREATE USER 'report'@'127.0.0.1' IDENTIFIED BY 'report';
GRANT ALL ON usagereport.* TO 'report'@'localhost';
GRANT ALL ON usagereport.* TO 'report'@'127.0.0.1';
SQL
    mariadb --no-defaults --socket="$SOCK" -uroot usagereport < tools/UsageReport/schema.sql
    echo "MariaDB is on 127.0.0.1:3306, database usagereport"
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: tools/UsageReport/db.sh start|stop" >&2; exit 2 ;;
esac
