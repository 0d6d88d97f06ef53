#!/usr/bin/env bash
# The README's test command: builds the solution and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_ROLL_FORWARD=Major
dotnet test CloudSync.slnx
