#!/usr/bin/env bash
# Builds MCXShape if needed and starts it: ./run.sh [project.mcxs]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
exe="$here/src/bin/Release/net48/MCXShape.exe"

if ! command -v mono >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel
fi
if [ ! -f "$exe" ] || [ -n "$(find "$here/src" "$here/stubs" -newer "$exe" -type f ! -path '*/bin/*' ! -path '*/obj/*' | head -n 1)" ]; then
    dotnet build "$here/src/MCXShape.csproj" -c Release
fi
MONO_IOMAP=all exec mono "$exe" "$@"
