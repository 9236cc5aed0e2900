#!/bin/bash
# Starts RenlaLioService from a copy of the laid-out install with three SIP extensions (ExtensionSettings.xml:
# 2000/pw2000, 2001/pw2001, 2002/pw2002), runs run.sh against the PBX's SIP port, then stops the service.
# The PBX listens on this machine's address (CaldeLio accepts only addresses that Dns.GetHostEntry(hostname)
# lists, which under Mono leaves out 127.0.0.1); the agents themselves run on 127.0.0.1.
# Usage: tests/sip/pbx_test.sh [PBX_ADDRESS:PORT]
set -u
ROOT=$(cd "$(dirname "$0")/../.." && pwd) WORK=$(mktemp -d)
PBX=${1:-$(hostname -I | awk '{print $1}'):5060}
cp -r "$ROOT/Core/RenlaLioService/bin/Release" "$WORK/pbx" && cd "$WORK/pbx" || exit 1
mkdir -p Settings/ZenvoNo && cp "$ROOT/tests/sip/ExtensionSettings.xml" Settings/ZenvoNo/
mono RenlaLioService.exe > "$WORK/console.log" 2>&1 & PID=$!
for i in $(seq 1 120); do sleep 1; grep -q "CORESERVICE_STARTED\] PBX" Logs/System/log.log 2>/dev/null && break; done
echo "PBX at $PBX (service log: $WORK/pbx/Logs/System/log.log)"
SIP_OUT=$WORK "$ROOT/tests/sip/run.sh" "$PBX" 2000 pw2000 2001 pw2001 2002 pw2002; RC=$?
kill -INT $PID
for i in $(seq 1 30); do kill -0 $PID 2>/dev/null || break; sleep 1; done; kill -9 $PID 2>/dev/null
exit $RC
