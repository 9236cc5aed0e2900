#!/bin/bash
# Builds every project of the solution (Release), lays out the install in Core/RenlaLioService/bin/Release,
# runs every test project under Mono, then the SIP agents (sipp) against the started service.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build PhoneSystem.slnx -c Release
dotnet test PhoneSystem.slnx -c Release --no-build -m:1
tests/sip/pbx_test.sh
