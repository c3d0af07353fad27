#!/usr/bin/env bash
# Builds and tests: the .NET tests under Mono (in Xvfb where there is no display), then the client
# script tests; ends with the line "N passed, N failed" and exits non-zero on any failure.
set -u
cd "$(dirname "$0")"
results=$(mktemp -d)
trap 'rm -rf "$results"' EXIT
passed=0; failed=0

export MONO_IOMAP=all   # ValidateLicense ends the licence folder with a backslash
run=(dotnet test tests/ObviVia.Tests --logger "trx;LogFileName=$results/dotnet.trx")
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a "${run[@]}"); fi
"${run[@]}"
if [ -f "$results/dotnet.trx" ]; then
  counters=$(grep -o '<Counters [^>]*>' "$results/dotnet.trx")
  passed=$(echo "$counters" | sed -n 's/.* passed="\([0-9]*\)".*/\1/p')
  failed=$(echo "$counters" | sed -n 's/.* failed="\([0-9]*\)".*/\1/p')
else
  failed=1   # the build or the test host failed
fi

if [ -d tests/js ]; then
  (cd tests/js && node --test --test-reporter=tap --test-reporter-destination="$results/js.tap") 
  [ -f "$results/js.tap" ] && cat "$results/js.tap" | grep -E '^# (pass|fail) ' 
  js_passed=$(sed -n 's/^# pass \([0-9]*\)$/\1/p' "$results/js.tap" 2>/dev/null)
  js_failed=$(sed -n 's/^# fail \([0-9]*\)$/\1/p' "$results/js.tap" 2>/dev/null)
  [ -n "$js_passed" ] || js_failed=1
  passed=$((passed + ${js_passed:-0})); failed=$((failed + ${js_failed:-0}))
fi

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
