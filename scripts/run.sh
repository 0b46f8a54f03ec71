#!/usr/bin/env bash
# Builds FightDiabetes and starts what it needs: a private MariaDB instance loaded with db/,
# the SQL Server stand-in of stubs/SqlServer and, to serve the site, the web host
# (fastcgi-mono-server4 behind nginx).
#   scripts/run.sh start   serves http://127.0.0.1:$WEB_PORT until stopped with Ctrl-C
#   scripts/run.sh test    runs the tests against the database FightDiabetesTests, then stops
set -eu
cd "$(dirname "$0")/.."
ROOT=$PWD
RUN_DIR=${RUN_DIR:-/var/tmp/fightdiabetes}
WEB_PORT=${WEB_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9001}
MARIADB_PORT=${MARIADB_PORT:-3307}
SQLSERVER_PORT=14330 # also in src/Web.config and tests/App.config
SQL="mariadb --no-defaults --socket=$RUN_DIR/mariadb.sock -u root"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true; wait' EXIT

wait_for_port() {
  for _ in $(seq 120); do (echo >"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return; sleep 0.5; done
  echo "nothing answers on port $1" >&2; exit 1
}

start_database() {
  mkdir -p "$RUN_DIR"
  [ -d "$RUN_DIR/data" ] || mariadb-install-db --no-defaults --user=mysql --datadir="$RUN_DIR/data" \
    --auth-root-authentication-method=normal >"$RUN_DIR/install.log"
  chown -R mysql: "$RUN_DIR"
  mariadbd --no-defaults --user=mysql --datadir="$RUN_DIR/data" --socket="$RUN_DIR/mariadb.sock" \
    --port="$MARIADB_PORT" --bind-address=127.0.0.1 >"$RUN_DIR/mariadb.log" 2>&1 &
  pids+=($!)
  wait_for_port "$MARIADB_PORT"
  for database in "$@"; do
    $SQL -e "CREATE DATABASE IF NOT EXISTS $database"
    $SQL "$database" <db/schema.sql
  done
  dotnet build stubs/SqlServer -c Release -v q -nologo
  dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "$SQLSERVER_PORT" \
    "Server=127.0.0.1;Port=$MARIADB_PORT;User ID=root" &
  pids+=($!)
  wait_for_port "$SQLSERVER_PORT"
}

case "${1:-}" in
start)
  dotnet build src -v q -nologo
  start_database FightDiabetes
  mkdir -p "$RUN_DIR/nginx"
  cat >"$RUN_DIR/nginx.conf" <<CONF
daemon off;
pid $RUN_DIR/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$WEB_PORT;
    root $ROOT/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
CONF
  fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
  pids+=($!)
  echo "FightDiabetes on http://127.0.0.1:$WEB_PORT/api/Home/GetHomePageInfo"
  nginx -p "$RUN_DIR/nginx" -c "$RUN_DIR/nginx.conf" &
  pids+=($!)
  wait
  ;;
test)
  start_database FightDiabetesTests FightDiabetesEmpty
  $SQL FightDiabetesTests <tests/data.sql
  dotnet test tests
  ;;
*)
  echo "usage: $0 start|test" >&2
  exit 2
  ;;
esac
