#!/usr/bin/env bash
# Builds MCXShape and runs its tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null 2>&1 || ! command -v xvfb-run >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel xvfb xauth
fi

export MONO_IOMAP=all
dotnet build tests/MCXShape.Tests.csproj -c Release
xvfb-run -a dotnet test tests/MCXShape.Tests.csproj -c Release --no-build "$@"
