/*
 * Terminal session state: its ChangeState does nothing, so a closed session stays closed and other
 * calls keep the base defaults.
 */
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession.States
{
    class StateClosed : StateServerClientBase
    {
        public StateClosed(SmppServerClient client)
            : base(client)
        {
        }

        protected override void ChangeState(StateServerClientBase newState)
        {
            //nic, uzavřený stav nejde změnit.
        }
    }
}
