#!/usr/bin/env bash
# The example: a fresh database with the example's sign-in seed, the outside servers' stand-in,
# and example/Default.aspx served on http://127.0.0.1:8080/Default.aspx (login admin, admin123).
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/setup.sh"
dotnet build MiviVik.slnx
mariadb -uroot tellavex < example/seed.sql
mkdir -p example/bin
cp -r stubs/WebHost/bin/Debug/net48/* example/bin/
exec mono example/bin/WebHost.exe example http://127.0.0.1:8080/
