/*
 * Serves as the client's starting state and the state reached after closing. Bind moves the client
 * to a new StateConnecting and starts the real bind there; UnBind does nothing.
 */
using GarmeNia;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession.States
{
    class StateClosed : StateClientSmppSessionBase
    {
        private object locker;
        public StateClosed(SmppClient client)
            : base(client)
        {
            locker = new object();
        }

        public override void Bind()
        {
           
            // The client's state is switched before RealBind, so calls made during binding reach
            // the connecting state rather than this one.
            var newstate = new StateConnecting(Client);
            this.ChangeState(newstate);
            newstate.RealBind();
           
        }

        public override void UnBind()
        {
            // do nothing
        }

        protected override void ChangeState(StateClientSmppSessionBase newState)
        {
            Client.CurrentState = newState;
        }
    }
}
