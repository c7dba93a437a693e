#!/usr/bin/env bash
# Installs what the site and the tests need, starts PostgreSQL, creates the database from
# db/schema.sql and builds the site and the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
need=()
for p in mono-complete mono-fastcgi-server4 nginx-light; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
# The database, its user and password are those of web/web.config's connection string.
DB=$(grep -o 'Database=[^;]*' web/web.config | cut -d= -f2)
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname='welririx'\"" | grep -q 1 \
  || su postgres -c "psql -qc \"CREATE ROLE welririx LOGIN PASSWORD 'welririx'\""
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname='$DB'\"" | grep -q 1 \
  || su postgres -c "createdb -O welririx $DB"
PGPASSWORD=welririx PGOPTIONS='--client-min-messages=warning' psql -q -h 127.0.0.1 -U welririx -d "$DB" -v ON_ERROR_STOP=1 -f db/schema.sql
dotnet build -v q -nologo Welririx.Billing.csproj
dotnet build -v q -nologo tests/Welririx.Billing.Tests/Welririx.Billing.Tests.csproj
