/*
 * A session state built on the shared base whose only override, ChangeState, throws
 * NotSupportedException, so transitions through it always fail.
 */
using System;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession.States
{
    class StateBoundTx : StateClientSmppSessionBase
    {
        public StateBoundTx(SmppClient client)
            : base(client)
        {

        }

        protected override void ChangeState(StateClientSmppSessionBase newState)
        {
            throw new NotSupportedException();
        }
    }
}
