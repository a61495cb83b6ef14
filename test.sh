#!/usr/bin/env bash
# The one command that builds every part in the build and runs every test project.
set -euo pipefail
cd "$(dirname "$0")"
log=$(mktemp)
trap 'rm -f "$log"' EXIT
# dotnet test builds only the test projects and what they reference: build the whole solution first.
dotnet build AIRD.slnx 2>&1 | tail -n 3
dotnet test AIRD.slnx --no-build 2>&1 | tee "$log"
# Aurora (net48) is tested under Mono with xunit's console runner, on a virtual X display for its Windows Forms menus,
# one test class at a time (the component keeps its simulation in static fields).
mono_failed=0
dotnet build tests/Aurora.Tests/Aurora.Tests.csproj 2>&1 | tail -n 3
runner=$(dotnet msbuild tests/Aurora.Tests/Aurora.Tests.csproj -getProperty:PkgXunit_runner_console)/tools/net48/xunit.console.exe
xvfb-run -a mono "$runner" tests/Aurora.Tests/bin/Debug/net48/Aurora.Tests.dll -noshadow -parallel none 2>&1 | tee -a "$log" || mono_failed=1
# One closing line over all test projects.
awk '/Passed!|Failed!/ { for (i = 1; i <= NF; i++) { if ($i == "Passed:") p += $(i+1); if ($i == "Failed:") f += $(i+1) } }
     /Total: [0-9]+, Errors:/ { for (i = 1; i <= NF; i++) { v = $(i+1) + 0; if ($i == "Total:") p += v; if ($i == "Errors:" || $i == "Failed:") { p -= v; f += v } if ($i == "Skipped:") p -= v } }
     END { printf "tests: %d passed, %d failed\n", p, f }' "$log"
exit $mono_failed
