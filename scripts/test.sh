#!/usr/bin/env bash
# The test command: installs what is missing, makes a fresh database from db/, builds everything
# and runs the tests under Mono.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/setup.sh"
dotnet build MiviVik.slnx
dotnet test tests/MiviVik.Tests.csproj --no-build
