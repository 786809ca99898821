#!/usr/bin/env bash
# Builds, starts the olx.co.id API stand-in and runs the tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb
fi
python3 stubs/olx_api.py 8080 2>/dev/null &
trap "kill $!" EXIT
dotnet build tests/Obsalin.Tests.csproj
export OLX_BASE_URL=http://127.0.0.1:8080
xvfb-run -a mono ${NUGET_PACKAGES:-~/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Obsalin.Tests.dll
