#!/bin/bash
# Builds every project of the solution (Release) and runs every test project under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build PhoneSystem.slnx -c Release
dotnet test PhoneSystem.slnx -c Release --no-build -m:1
