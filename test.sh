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
# A normal run takes a minute or two; a test that hangs is stopped after 15 minutes.
HOME=$home MONO_IOMAP=all PATH="$PWD/stubs:$PATH" xvfb-run -a timeout -k 30 900 mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -verbose | tee "$home/out.txt"
status=${PIPESTATUS[0]}
summary=$(grep -E 'Total: [0-9]+' "$home/out.txt" | tail -n 1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
bad=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+), Failed: ([0-9]+).*/\1 \2/' | awk '{print $1 + $2}')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ "$status" -eq 124 ] || [ "$status" -eq 137 ]; then
  hung=$(grep -E '\[STARTING\]' "$home/out.txt" | tail -n 1 | awk '{print $1}')
  echo "Stopped: the tests did not end within 15 minutes; $hung was still running."
  # The finished tests and the one that hung, counted from the progress lines.
  total=$(( $(grep -c '\[FINISHED\]' "$home/out.txt") + 1 ))
  bad=$(( $(grep -c '\[FAIL\]' "$home/out.txt") + 1 ))
  skipped=$(grep -c '\[SKIP\]' "$home/out.txt")
fi
rm -rf "$home"
echo "$((${total:-0} - ${bad:-0} - ${skipped:-0})) passed, ${bad:-0} failed"
[ "$status" -eq 0 ] && [ -n "$summary" ]
