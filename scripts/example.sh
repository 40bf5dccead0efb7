#!/usr/bin/env bash
# The example: a fresh database with the example's sign-in seed, the outside servers' stand-in
# (SMTP on 2526, HTTP proxy on 8090, files in example/outbox), and example/Default.aspx served on
# http://127.0.0.1:8080/Default.aspx (login admin, password admin123). Ctrl-C stops both.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/setup.sh"
dotnet build MiviVik.slnx
mariadb -uroot tellavex < example/seed.sql
mkdir -p example/bin
cp -r stubs/WebHost/bin/Debug/net48/* example/bin/
mono stubs/Servers/bin/Debug/net48/Servers.exe example/outbox 2526 8090 &
trap 'kill $!' EXIT
mono example/bin/WebHost.exe example http://127.0.0.1:8080/
