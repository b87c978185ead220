#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono with xunit's net48 console runner.
# Prints "N passed, N failed" last; exits non-zero when the build or a test fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Rennorex.Schluesselverwaltung.sln -nologo -v:q
runner="$(dotnet msbuild tests/Rennorex.Schluesselverwaltung.Tests.csproj -nologo -getProperty:Pkgxunit_runner_console)/tools/net48/xunit.console.exe"
result=tests/bin/results.xml
status=0
MONO_IOMAP=all mono "$runner" tests/bin/Debug/net48/Rennorex.Schluesselverwaltung.Tests.dll -noshadow -xml "$result" || status=$?
python3 - "$result" <<'PY'
import sys, xml.etree.ElementTree as ET
assemblies = ET.parse(sys.argv[1]).getroot().findall("assembly")
passed = sum(int(a.get("passed", 0)) for a in assemblies)
failed = sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in assemblies)
print(f"{passed} passed, {failed} failed")
PY
exit $status
