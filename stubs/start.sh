#!/usr/bin/env bash
# The README's start command: starts the broker and the stand-ins (stubs/up.sh), then builds the
# service and runs it from its output folder, which is
# its content root (as under the Windows service host).
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_ROLL_FORWARD=Major
bash stubs/up.sh
dotnet build Cloud.Sync.Service/Cloud.Sync.Service.csproj
cd Cloud.Sync.Service/bin/Debug/net8.0
exec ./Cloud.Sync.Service
