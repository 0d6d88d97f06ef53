#!/usr/bin/env bash
# The README's test command: starts the broker and the stand-ins (stubs/up.sh), then builds
# the solution and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_ROLL_FORWARD=Major
bash stubs/up.sh
dotnet test CloudSync.slnx
