#!/usr/bin/env bash
# The README's test command: builds every project, then runs all tests under Mono inside
# xvfb-run, with a fresh home folder and registry. Its last line is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
if ! dotnet build All.slnx -c Release -nologo -v q; then echo "0 passed, 1 failed"; exit 1; fi
pkgs=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
tmp=$(mktemp -d)
mkdir -p "$tmp/home" "$tmp/registry"
log="$tmp/xunit.log"
HOME="$tmp/home" MONO_REGISTRY_PATH="$tmp/registry" xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -parallel none "$@" 2>&1 | tee "$log"
line=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); total=${total:-0}
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line"); failed=${failed:-1}
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line"); errors=${errors:-0}
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line"); skipped=${skipped:-0}
[ -n "$line" ] || failed=1
failed=$((failed + errors))
echo "$((total - failed - skipped + errors)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
