/*
 * A session state built on the shared base whose only override, ChangeState, throws
 * NotSupportedException, so any transition attempted through it fails.
 */
using System;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession.States
{
    class StateBoundRx : StateClientSmppSessionBase
    {
        public StateBoundRx(SmppClient client)
            : base(client)
        {

        }

        protected override void ChangeState(StateClientSmppSessionBase newState)
        {
            throw new NotSupportedException();
        }
    }
}
