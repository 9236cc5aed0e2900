/*
 * Handles the SMPP client session while it is connecting and binding. RealBind builds a bind
 * request from the configured mode and credentials and hands it to the transaction manager; the
 * outcome comes back through the BindTransactionCompleted or ConnectionClosedByRemote events
 * subscribed in the constructor. Each exit goes through ChangeState, which unsubscribes both
 * handlers before installing the next state, so this instance stops reacting once it has been
 * replaced.
 */
using System;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using GarmeNia;
using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession.States
{
    class StateConnecting : StateClientSmppSessionBase
    {
        public StateConnecting(SmppClient client)
            : base(client)
        {
            this.TrsManager.BindTransactionCompleted += new EventHandler<BindCompletedEventArgs>(TrsManager_BindTransactionCompleted);
            this.TrsManager.ConnectionClosedByRemote += new EventHandler(TrsManager_ConnectionClosedByRemote);
        }

        void TrsManager_ConnectionClosedByRemote(object sender, EventArgs e)
        {
            // The state is swapped first, which also detaches this state's handlers, and only then
            // is the transaction manager stopped and its pending transactions dropped.
            this.ChangeState(new StateClosed(this.Client));
            this.TrsManager.Stop();
            this.TrsManager.ClearTransactions();
        }
        
        void TrsManager_BindTransactionCompleted(object sender, BindCompletedEventArgs e)
        {
            StateClientSmppSessionBase newState = null;
            switch (e.BindResult)
            { 
                case BindResult.Successfull:
                    ILogEx.LogWithCode(this.Logger, LogCodes.InfoDriverLoginSuccessful, e.SystemId);
                    newState = this.SelectBoundState(e.BindType);
                    break;
                case BindResult.Failed:
                    ILogEx.LogWithCode(this.Logger, LogCodes.InfoDriverLoginFailed, e.GetErrorMsg());
                    newState = new StateClosed(this.Client);
                    this.Client.RaiseSmppSessionOpenCompleted(false);
                    this.TrsManager.Stop();
                    break;
                // Any other result leaves newState null, and ChangeState below stores that null as
                // the client's current state.
                default:
                    break;
            }
            this.ChangeState(newState);
            // Raised once bound, so a submit made from the handler is not refused by this state.
            if (e.BindResult == BindResult.Successfull)
                this.Client.RaiseSmppSessionOpenCompleted(true);
        }

        /// <summary>
        /// Every bind type, including transmitter-only or receiver-only binds, yields
        /// StateBoundTRx.
        /// </summary>
        private StateClientSmppSessionBase SelectBoundState(BindType bindType)
        {
            return new StateBoundTRx(this.Client);
        }

        /// <summary>
        /// A second Bind while connecting is only logged; the bind already in progress is left as
        /// is.
        /// </summary>
        public override void Bind()
        {
            ILogEx.LogWithCode(this.Logger, LogCodes.WarnSmppAlreadyConnecting);
        }

        public void RealBind()
        {
            BindRequest bindReq = null;
            // Transceiver is used both when configured and for any unrecognised mode.
            switch (this.Config.BindMode)
            {
                case PridaRa.Config.SmppBindMode.Transmitter:
                    bindReq = new BindTransmitter();
                    break;
                case PridaRa.Config.SmppBindMode.Receiver:
                    bindReq = new BindReceiver();
                    break;
                case PridaRa.Config.SmppBindMode.Transceiver:
                default:
                    bindReq = new BindTransceiver();
                    break;
            }
           
            bindReq.SystemId = this.Config.Username;
            bindReq.Password = this.Config.Password;
            bindReq.Ton = (Ton)this.Config.BindTon;
            bindReq.Npi = (NPI)this.Config.BindNpi;

            // When the manager refuses to start the bind, the open is reported as failed and the
            // session moves to closed without waiting for any event.
            if (!this.TrsManager.BindClientToServer(bindReq, this.Config.SmppServerAddress, this.Config.SmppServerPort))
            { 
                // Warning: Right now interrupt the connecting process
                this.Client.RaiseSmppSessionOpenCompleted(false);
                this.ChangeState(new StateClosed(this.Client));      
            }
        }

        public override void UnBind()
        {
        }
        
        protected override void ChangeState(StateClientSmppSessionBase newState)
        {
            this.TrsManager.BindTransactionCompleted -= new EventHandler<BindCompletedEventArgs>(TrsManager_BindTransactionCompleted);
            this.TrsManager.ConnectionClosedByRemote -= new EventHandler(TrsManager_ConnectionClosedByRemote);
            this.Client.CurrentState = newState;
        }

    }
}
