#!/usr/bin/env bash
# Builds everything and runs every test under Mono on a virtual display.
# Installs Mono, libgdiplus and Xvfb from Debian when they are missing.
set -u
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! ldconfig -p | grep -q libgdiplus; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libgdiplus xvfb xauth >/dev/null || exit 1
fi
dotnet build EasyLinkMail.sln -v q -nologo || exit 1
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3" -path '*/tools/net48/xunit.console.exe' | head -n 1)
home=$(mktemp -d)
HOME=$home MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow | tee "$home/out.txt"
status=${PIPESTATUS[0]}
summary=$(grep -E 'Total: [0-9]+' "$home/out.txt" | tail -n 1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
bad=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+), Failed: ([0-9]+).*/\1 \2/' | awk '{print $1 + $2}')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
rm -rf "$home"
echo "$((${total:-0} - ${bad:-0} - ${skipped:-0})) passed, ${bad:-0} failed"
[ "$status" -eq 0 ] && [ -n "$summary" ]
