#!/usr/bin/env bash
# Starts the stand-in server and the example against it (needs a display: DISPLAY, or Xvfb).
# First run: adds the user demo (password demo) to the server and a few catalogues and compose
# groups to the example's local database.
set -e
cd "$(dirname "$0")/.."
dotnet build examples/Example -v q -nologo
dotnet build stubs/Server -v q -nologo
out=examples/Example/bin/Debug/net48
server=stubs/Server/bin/Debug/net48
mkdir -p run
mono $server/Server.exe http://127.0.0.1:18080/ run/server.db &
pid=$!
trap 'kill $pid' EXIT
until [ -n "$(sqlite3 run/server.db "SELECT name FROM sqlite_master WHERE name = 'users'" 2>/dev/null)" ]; do sleep 0.2; done
sqlite3 run/server.db "INSERT OR IGNORE INTO users VALUES ('U1', 'demo', 'Demo User', '$(printf %s demo | md5sum | cut -c1-32 | tr a-f A-F)', 'F0111,F0120', 'R01')"
if [ ! -f $out/local.db ]; then
  sqlite3 $out/local.db < $out/Data/local.sql
  sqlite3 $out/local.db "INSERT INTO BASE_CATALOG (CATALOG_ID, CATALOG_NO, ZH_CN, PARENT_CATALOG_NO, STATUS) VALUES ('C1', 'A', '设备', NULL, '0'), ('C2', 'A1', '输送机', 'A', '0'), ('C3', 'A2', '提升机', 'A', '0'), ('C4', 'B', '建筑', NULL, '0');
    INSERT INTO DSBASE_COMPOSE_GROUP VALUES ('G1', '01', '主车间', '0'), ('G2', '02', '仓库', '0');"
fi
mono $out/Example.exe
