/*
 * Represents one connected SMPP client on the server side. Every outward action is forwarded to
 * the current state object, which starts as StateOpen. The constructor builds a transaction
 * manager and a delivery registry that share a generic logger, and it records the remote IP. The
 * owner drives the client through calls such as the login decision, submit and query replies,
 * deliveries and close. The state objects call the internal On* methods to raise events back to
 * the owner: login permission, submitted envelopes, query and cancel requests, delivery status
 * changes and disconnects.
 */
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using BrireRex.SmsProtocols.Smpp.Session.ServerSession.States;
using BrireRex.SmppServer;
using PridaRa.Config;
using System;
using System.Net;
using System.Net.Sockets;
using log4net;
using VeltaBex.Message.SMS;

namespace BrireRex.SmsProtocols.Smpp {

    /// <summary>
    /// This class implements the server side of SMPP protocol. 
    /// </summary>
    internal class SmppServerClient 
    {
        /// <summary>
        /// Exposed through TransactionManager. LoginAllow swaps its logger so that its logging
        /// follows this client's logger.
        /// </summary>
        private TransactionManagerServer transactionManager;
        /// <summary>
        /// Built with the generic logger and not switched on login, so its entries stay under the
        /// generic logger name.
        /// </summary>
        private DeliverEnvelopeRegistry deliversmsregister;
        private ILog logger;

        /// <summary>
        /// The state gets a reference to this client when it is built. How every public operation
        /// behaves depends on which state is current here.
        /// </summary>
        internal StateServerClientBase CurrentState;
        /// <summary>
        /// Used to build the logger name in LoginAllow, so it should be set before a login is
        /// allowed.
        /// </summary>
        internal string Username { get; set; }
        #region properties
        
        /// <summary>
        /// Gets or sets current bind login mode
        /// </summary>
        public SmppBindMode CurrentBindeMode { get; set; }

        /// <summary>
        /// Gets transaction manager of the socket transport layer
        /// </summary>        
        public TransactionManagerServer TransactionManager
        {
            get { return transactionManager; }
        }

        public DeliverEnvelopeRegistry DeliverSmsRegister
        {
            get { return deliversmsregister; }
        }

        public ILog Logger { get { return logger; } }

        /// <summary>
        /// Gets client address
        /// </summary>
        public string ClientAddress { get; private set; }
        #endregion

        #region Events
        public event EventHandler<LoginInfoEventArgs> LoginPermissionRequired;
        public event EventHandler ClientDisconnected;
        public event EventHandler<SubmitedEnvelopeEventargs> SubmittedEnvelopeReceived;
        public event EventHandler<SmppEnvelopeStatusEventArgs> EnvelopeDeliverProcessingChanged;
        public event EventHandler<QueryInfoEventArgs> QueryInfoRequired;

        public event EventHandler<CancelEventArgs> CancelSmsRequired;

        #endregion
        /// <summary>
        /// SmppServerClient constructor. Nothing is received until the caller, once its
        /// LoginPermissionRequired handler is attached, calls TransactionManager.Start.
        /// </summary>
        public SmppServerClient(Socket socket)
        {
            logger = LogManager.GetLogger("UnknownSmppClient");
            transactionManager = new TransactionManagerServer(logger);
            deliversmsregister = new DeliverEnvelopeRegistry(logger);
            CurrentState = new StateOpen(this);
            setClientAddress(socket);
        }

        private void setClientAddress(Socket socket)
        {
            try
            {
                // An unconnected socket gives an empty address. If reading the endpoint throws,
                // the exception is swallowed and ClientAddress stays null.
                ClientAddress = socket.Connected ? ((IPEndPoint) socket.RemoteEndPoint).Address.ToString() : "";
            }
            catch (Exception) {
                
            }
        }

        public void LoginAllow(uint trid, bool isAllowed)
        {
            if (isAllowed)
            {
                // For example, Username "alice" gives the logger "Extension.Smppserver.alice". If
                // Username is null, the name ends at the dot.
                logger = LogManager.GetLogger("Extension.Smppserver." + Username);
                transactionManager.ChangeLogger(logger);
            }
            // The logger is switched before the state handles the decision, so the bind response
            // is already logged under the user's logger. A rejection keeps the generic logger.
            CurrentState.LoginAllow(trid, isAllowed);
        }

        public void SendSubmitResponese(uint trid, SmppErrorCode errorCode)
        {
            CurrentState.SendSubmitResponse(trid, errorCode);
        }

        public void SendQueryInfoToClient(uint transactionId, string finalDate, SmppMessageState msgState)
        {
            CurrentState.SendQueryInfoToClient(transactionId, finalDate, msgState);
        }

        public void SendDeliveryReport(EnvelopeDeliveryReport deliveryReport)
        {
            // Uses the DeliverSms overload that takes a delivery report and discards its result,
            // unlike DeliverSmsToClient, which returns the processing status.
            CurrentState.DeliverSms(deliveryReport);
        }

        #region Internals

        internal void OnLoginPermissionRequired(LoginInfoEventArgs e)
        {
            // The handler is copied into a local first, so a handler removed between the null
            // check and the call cannot cause a null call. The other On* methods follow the same
            // pattern.
            var handler = LoginPermissionRequired;
            if (handler != null) handler(this, e);
        }

        internal void OnQueryInfoRequired(QueryInfoEventArgs e)
        {
            var handler = QueryInfoRequired;
            if (handler != null) handler(this, e);
        }

        internal void OnClientDisconnected()
        {
            var handler = ClientDisconnected;
            // Raised with empty event arguments. The owner tells which client disconnected from
            // the sender.
            if (handler != null) handler(this, new EventArgs());
        }

        internal void OnProcessedSmsStatusChanged(SmppEnvelopeStatusEventArgs e)
        {
            var handler = EnvelopeDeliverProcessingChanged;
            if (handler != null) handler(this, e);
        }

        internal SmppProcessingStatus DeliverSmsToClient(Envelope env)
        {
            return CurrentState.DeliverSms(env);
        }

        internal void OnSubmittedEnvelopeReceived(SubmitedEnvelopeEventargs e)
        {
            var handler = SubmittedEnvelopeReceived;
            if (handler != null) handler(this, e);
        }

        public void CloseConnection()
        {
           // Closing is left to the current state, so the effect depends on whether the client is
           // still open or already bound.
           CurrentState.CloseConnection();
        }
        #endregion

        internal void OnCancelSmsRequired(CancelEventArgs e)
        {
            var handler = CancelSmsRequired;
            if (handler != null) handler(this, e);
        }
    }
}
