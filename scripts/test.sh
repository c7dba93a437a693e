#!/usr/bin/env bash
# Installs and builds what is missing (scripts/setup.sh), starts the site, runs the tests
# under Mono against it, stops the site, and prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
bash scripts/site.sh start
trap 'bash scripts/site.sh stop' EXIT
RUNNER=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe | head -1)
export WELRIRIX_URL=${WELRIRIX_URL:-http://127.0.0.1:${WELRIRIX_PORT:-8080}/}
set +e
MONO_IOMAP=all mono "$RUNNER" tests/Welririx.Billing.Tests/bin/Debug/net48/Welririx.Billing.Tests.dll -noappdomain -xml .run/results.xml "$@"
code=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('.run/results.xml').getroot().find('assembly')
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
PY
exit $code
