#!/bin/bash
# Drives the PBX with sipp agents on 127.0.0.1: three SIP extensions register, one calls the other (answered,
# hung up), a wrong password is refused, an unknown number gets 404, A holds, resumes and transfers B to a third
# extension C (REFER), which answers and hangs up, a MESSAGE reaches the other agent.
# Usage: tests/sip/run.sh PBX_ADDRESS:PORT EXT_A PASSWORD_A EXT_B PASSWORD_B [EXT_C PASSWORD_C [UNKNOWN_NUMBER]]
set -u
PBX=$1 A=$2 PA=$3 B=$4 PB=$5 C=${6:-2002} PC=${7:-pw2002} UNKNOWN=${8:-9999}
S=$(cd "$(dirname "$0")" && pwd) OUT=${SIP_OUT:-$(mktemp -d)} FAILED=0
cd "$OUT"
step() { # name, sipp arguments: one agent; prints its result
  local name=$1; shift
  if timeout 40 sipp "$@" -i 127.0.0.1 -m 1 -nostdin -timeout 20s -timeout_error -trace_msg -message_file "$name.msg" "$PBX" > "$name.out" 2>&1
  then echo "PASS $name"; else echo "FAIL $name (see $OUT/$name.msg)"; FAILED=1; fi
}
agent() { # name, sipp arguments: an agent waiting in the background for one call or message
  local name=$1; shift
  ( timeout 40 sipp "$@" -i 127.0.0.1 -m 1 -nostdin -timeout 20s -timeout_error -trace_msg -message_file "$name.msg" > "$name.out" 2>&1 \
    && echo "PASS $name" || { echo "FAIL $name (see $OUT/$name.msg)"; touch "$name.failed"; } ) & sleep 1
}
step register_$B -sf $S/register.xml -s $B -au $B -ap $PB -key expires 300 -p 5071
step register_$A -sf $S/register.xml -s $A -au $A -ap $PA -key expires 300 -p 5072
step register_$C -sf $S/register.xml -s $C -au $C -ap $PC -key expires 300 -p 5074
step wrong_password_refused -sf $S/register_refused.xml -s $A -au $A -ap wrong-$PA -key expires 300 -p 5073
agent answer_call -sn uas -p 5071
step call_answered_and_hung_up -sf $S/call.xml -s $B -key caller $A -p 5072
wait
step unknown_number_404 -sf $S/call_404.xml -s $UNKNOWN -key caller $A -p 5072
agent answer_held_call -sn uas -p 5071
agent answer_transferred_call -sf $S/answer_and_hang_up.xml -p 5074
step call_held_resumed_and_transferred -sf $S/hold_transfer.xml -s $B -key caller $A -key target $C -p 5072
wait
agent receive_message -sf $S/receive_message.xml -p 5071
step send_message -sf $S/message.xml -s $B -key caller $A -p 5072
wait
grep -q "Hello from $A" receive_message.msg || { echo "FAIL message text not received"; FAILED=1; }
ls *.failed > /dev/null 2>&1 && FAILED=1
exit $FAILED
