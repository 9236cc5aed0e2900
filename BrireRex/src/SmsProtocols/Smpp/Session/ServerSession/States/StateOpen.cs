using System;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using BrireRex.SmppServer;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession.States
{
    internal class StateOpen : StateServerClientBase
    {
        /// <summary>
        /// Stav ve kterém čeká server na přihlášení klienta. Poté co se klient přihlásí ověří se jeho oprávnění. 
        /// Nastává po navázání TCP spojení od klienta a po té co klient pošle platný response na Bind.
        /// </summary>
        /// <param name="client"></param>
        public StateOpen(SmppServerClient client)
            : base(client)
        {
            base.Trmanager.ClientAuthenticationRequired += new EventHandler<BindReqestEventArgs>(Trmanager_ClientAuthenticationRequired);
            base.Trmanager.ConnectionClosedByRemote += base.Trmanager_ConnectionClosedByRemote;
            //naslouchá na události: přijetí bind požadavku //požadavek na autentizaci klienta
        }

        private void Trmanager_ClientAuthenticationRequired(object sender, BindReqestEventArgs e)
        {
            // The username is stored before authorization, so it is set even if the login is then
            // refused.
            base.serverClient.Username = e.BindRequest.SystemId;
            base.serverClient.OnLoginPermissionRequired(new LoginInfoEventArgs(e.BindRequest.SystemId, e.BindRequest.Password, e.TransactionId));
        }

        //událost zasílá odpověď na bind request
        // přijměn login
        public override void LoginAllow(uint trId, bool isallowed)
        {
            // The bind mode is read before the response is sent, while the bind transaction can
            // still be looked up by its id.
            base.serverClient.CurrentBindeMode = this.Trmanager.GetBindMode(trId);
            this.Trmanager.SendBindRespone(trId, isallowed);
            if (isallowed)
            {
                // A refused login keeps this state, so the client may bind again on the same
                // connection.
                this.ChangeState(new StateBoundTRx(serverClient));
            }
        }

        /// <summary>
        /// The new state is set first and its handlers are already attached, so there is a short
        /// window where both states receive events.
        /// </summary>
        protected override void ChangeState(StateServerClientBase newState)
        {
            base.serverClient.CurrentState = newState;
            this.Trmanager.ClientAuthenticationRequired -= new EventHandler<BindReqestEventArgs>(Trmanager_ClientAuthenticationRequired);
            this.Trmanager.ConnectionClosedByRemote -= base.Trmanager_ConnectionClosedByRemote;
        }
    }
}
