#!/bin/bash
# Stand-in for the ERP's SQL Server: starts a MariaDB of its own in MSSQL mode, on the port that
# src/App.config names, unless it answers already, then loads erp.sql into it.
set -e
cd "$(dirname "$0")"
port=$(grep -o 'Port=[0-9]*' ../src/App.config | cut -d= -f2)
data=${TMPDIR:-/tmp}/erp-db
client="mariadb --protocol=tcp --host=127.0.0.1 --port=$port --user=root"
if ! $client -e 'SELECT 1' > /dev/null 2>&1; then
    [ -d "$data/mysql" ] || mariadb-install-db --user=root --datadir="$data" > /dev/null
    mariadbd --user=root --datadir="$data" --socket="$data/socket" --bind-address=127.0.0.1 --port="$port" \
        --sql-mode=MSSQL --skip-grant-tables > "$data.log" 2>&1 &
    for i in $(seq 60); do $client -e 'SELECT 1' > /dev/null 2>&1 && break; sleep 1; done
fi
$client < erp.sql
