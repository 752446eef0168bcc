#!/usr/bin/env bash
# Installs MariaDB where it is missing, starts it, and creates the database iring (user iring,
# password iring) with the tables of schema.sql, emptied.
set -euo pipefail
if ! command -v mariadbd >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS iring;
CREATE USER IF NOT EXISTS 'iring'@'localhost' IDENTIFIED BY 'iring';
GRANT ALL ON iring.* TO 'iring'@'localhost';
SQL
mariadb iring < "$(dirname "$0")/schema.sql"
