#!/usr/bin/env bash
# Installs what the project needs on a clean Debian machine, starts MariaDB on 127.0.0.1 when it
# is not running, and makes the database "tellavex" and its user afresh from db/*.sql, loaded in
# file-name order. Sourced by the other scripts.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")/.."

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v mariadbd >/dev/null || need+=(mariadb-server)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

if ! mariadb -uroot -e "SELECT 1" >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mariadbd-safe --user=mysql --bind-address=127.0.0.1 >/dev/null 2>&1 &)
  for _ in $(seq 1 60); do mariadb -uroot -e "SELECT 1" >/dev/null 2>&1 && break; sleep 1; done
fi

mariadb -uroot <<SQL
DROP DATABASE IF EXISTS tellavex;
CREATE DATABASE tellavex CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'tellavex'@'localhost' IDENTIFIED BY 'tellavex';
CREATE USER IF NOT EXISTS 'tellavex'@'127.0.0.1' IDENTIFIED BY 'tellavex';
GRANT ALL ON tellavex.* TO 'tellavex'@'localhost';
GRANT ALL ON tellavex.* TO 'tellavex'@'127.0.0.1';
SQL
for f in db/*.sql; do
  mariadb -uroot tellavex < "$f" || { echo "db: $f failed" >&2; exit 1; }
done
