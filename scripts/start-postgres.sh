#!/usr/bin/env bash
# Installs PostgreSQL from Debian's packages where it is missing, starts it (listening on localhost
# only, Debian's default) and creates the role and database that example/appsettings.json names.
set -euo pipefail
if ! command -v pg_ctlcluster >/dev/null || [ -z "$(ls /usr/lib/postgresql 2>/dev/null)" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
[ -d "/etc/postgresql/$version/main" ] || pg_createcluster "$version" main
# A server already answering is used; a socket lock left by a killed one would stop the start.
pg_isready -q -h localhost || { rm -f /var/run/postgresql/.s.PGSQL.*.lock; pg_ctlcluster "$version" main start; }
cd /
su postgres -c "psql -v ON_ERROR_STOP=1 -q" <<'SQL'
SELECT 'CREATE ROLE userfeedback LOGIN CREATEDB PASSWORD ''userfeedback'''
WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'userfeedback')\gexec
SELECT 'CREATE DATABASE userfeedback OWNER userfeedback'
WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'userfeedback')\gexec
SQL
