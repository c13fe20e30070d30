#!/bin/bash
# Builds the program and its tests, then runs the tests under Mono with a virtual display.
set -e
cd "$(dirname "$0")"
dotnet build tests/ZarekiR.Tests/ZarekiR.Tests.csproj -nologo -v q
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net452/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$RUNNER" tests/ZarekiR.Tests/bin/ZarekiR.Tests.dll -noshadow -xml tests/results.xml
