/*
 * Base of the server session states. Each state reaches the logger, deliver registry and
 * transaction manager through the shared server client, which is read again on every access. Each
 * state overrides only the operations it supports. The defaults do nothing, return NotAccepted, or
 * throw for SendSubmitResponse. Subclasses implement ChangeState to detach their own handlers and
 * set the client's CurrentState.
 */
using System;
using log4net;
using GarmeNia;
using BrireRex.Log;
using BrireRex.SmppServer;
using VeltaBex.Message.SMS;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession.States
{
    internal abstract class StateServerClientBase
    {
        protected abstract void ChangeState(StateServerClientBase newState);

        protected SmppServerClient serverClient { get; private set; }

        protected ILog Logger
        {
            get
            {
                return serverClient.Logger;
            }
        }

        protected DeliverEnvelopeRegistry DeliverEnvelopeRegistry
        {
            get
            {
                return serverClient.DeliverSmsRegister;
            }
        }

        protected TransactionManagerServer Trmanager
        {
            get
            {
                return serverClient.TransactionManager;
            }
        }

        public StateServerClientBase(SmppServerClient client)
        {
            this.serverClient = client;
        }

        /// <summary>
        /// Shared remote-close handler: logs the username, notifies the server client, then lets
        /// the concrete state detach its handlers and install StateClosed.
        /// </summary>
        protected void Trmanager_ConnectionClosedByRemote(object sender, EventArgs e)
        {
            Logger.LogWithCode(LogCodesServer.InfoClientDisconnectedbyRemote, this.serverClient.Username);
            this.serverClient.OnClientDisconnected();
            this.ChangeState(new StateClosed(this.serverClient));
        }

        #region method from server client

        public virtual void LoginAllow(uint trId, bool isallowed)
        {
        }

        public virtual SmppProcessingStatus DeliverSms(Envelope envelope)
        {
            return SmppProcessingStatus.NotAccepted;
        }

        public virtual void SendSubmitResponse(uint trid, SmppErrorCode errorCode)
        {
            throw new Exception("SendSubmitResponse not applicable, wrong state.");
        }

        public virtual void SendQueryInfoToClient(uint transactionId, string finalDate, SmppMessageState msgState) { }

        public virtual void CloseConnection()
        {
        }

        #endregion method from server client
    }
}
