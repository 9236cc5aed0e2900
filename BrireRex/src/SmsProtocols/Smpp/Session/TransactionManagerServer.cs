/*
 * Runs the server side of one SMPP connection over an accepted socket. Requests are routed by
 * command id. Responses are matched by sequence number against the deliver_sm transactions the
 * server started. Bind, submit_sm/data_sm and query_sm need an answer from the layer above, so
 * each becomes a stored transaction and raises an event carrying the transaction id. That layer
 * answers later through SendBindRespone, SendSubmitResponse or SendQueryResponse. Enquire_link,
 * unbind and cancel_sm are answered at once. Start must run before anything that sends, and Stop
 * tears the connection and all stored transactions down.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Pdus;
using VeltaBex.Message.SMS;

using BrireRex.SmsProtocols.Smpp.Session.ServerSession;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using GarmeNia;
using PridaRa.Config;


namespace BrireRex.SmsProtocols.Smpp.Session
{
    internal class TransactionManagerServer:TransactionManagerBase
    {
    #region constants
        /// <summary>
        /// 30 * 1000 = 30000, passed as the timeout period to every transaction this class creates.
        /// </summary>
        private const int TimoutPeriod = 30 * 1000;
    #endregion

        #region member

        /// <summary>
        /// Created only in Start; Stop, ChangeLogger and every send dereference it, so Start has to
        /// run first.
        /// </summary>
        private ServerTransportLayer transport;        

        /// <summary>
        /// Stores all the transactions created by the server
        /// </summary>
        private ConcurrentDictionaryEx<UInt32, SmppTransaction> smppServerOriginatedTransactions;
        /// <summary>
        /// Stores all the transactions created by the client
        /// </summary>
        private ConcurrentDictionaryEx<UInt32, SmppTransaction> smppClientOriginatedTransactions;

        #endregion

        #region Events

        /// <summary>
        /// Each request event carries the new transaction's id; a handler answers by passing that
        /// id to the matching Send* method, which looks it up among keys that are request sequence
        /// numbers.
        /// </summary>
        public event EventHandler<BindReqestEventArgs> ClientAuthenticationRequired;
        public event EventHandler<TransactionTransportEventArgs> DeliverSmTransacitonCompleted;
        public event EventHandler KeepaliveReceived;
        public event EventHandler<SubmitedEnvelopeEventargs> SubmittedEnvelopeReceived;
        public event EventHandler<QueryInfoEventArgs> QueryInfoRequired;
        public event EventHandler<CancelEventArgs> CancelSmsRequired;
        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the two empty transaction tables; nothing is read or sent until Start
        /// supplies a socket.
        /// </summary>
        public TransactionManagerServer(log4net.ILog logger)
            : base(logger)
        {
            this.logger = logger;
            smppServerOriginatedTransactions = new ConcurrentDictionaryEx<UInt32, SmppTransaction>();
            smppClientOriginatedTransactions = new ConcurrentDictionaryEx<UInt32, SmppTransaction>();
        }

        #endregion
        public void Start(Socket socket)
        {
            transport = new ServerTransportLayer(logger);
            // The handlers are attached first, because CreateTransport starts receiving.
            transport.SmppPduReceived += new EventHandler<SmppPacket>(transport_SmppPduReceived);
            // Remote close is routed to transport_ConnectionClosedByRemote, which tears this
            // manager down before telling base-class listeners.
            transport.ConnectionClosedByRemote += new EventHandler(transport_ConnectionClosedByRemote);
            transport.CreateTransport(socket);
        }

        private void transport_ConnectionClosedByRemote(object sender, EventArgs e)
        {
            // Stop runs first so the transport is closed and every pending transaction stopped
            // before listeners of the base event react.
            Stop();
            base.OnConnectionClosedByRemote();
        }

        /// <summary>
        /// Closes the transport, then detaches both handlers so the old transport no longer calls
        /// into this manager, then stops and disposes each stored transaction while holding the
        /// base class's locker.
        /// </summary>
        public void Stop()
        {
            try
            {
                transport.CloseTransport();
                transport.SmppPduReceived -= new EventHandler<SmppPacket>(transport_SmppPduReceived);
                transport.ConnectionClosedByRemote -= new EventHandler(transport_ConnectionClosedByRemote);
                lock(locker)
                {
                    foreach (SmppTransaction st in smppServerOriginatedTransactions.Values)
                    { 
                        st.Stop();
                        st.Dispose();
                    }
                    foreach (SmppTransaction st in smppClientOriginatedTransactions.Values)
                    {  
                        st.Stop();
                        st.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Switches the logger for both this manager and its transport; the transport must already
        /// exist.
        /// </summary>
        public void ChangeLogger(log4net.ILog newLogger)
        {
            logger = newLogger;
            transport.ChangeLogger(newLogger);
        }

        #region wireup _ wiredown events

        private void WireUpClientTrEvents(SmppTransaction transaction)
        {
            transaction.TransactionCompleted += new EventHandler(transaction_ClientTransactionCompleted);
        }

        private void WireDownClientTrEvents(SmppTransaction transaction)
        {
            transaction.TransactionCompleted -= new EventHandler(transaction_ClientTransactionCompleted);
        }

        /// <summary>
        /// A client-originated transaction leaves its table on completion, whatever state it
        /// completed in.
        /// </summary>
        void transaction_ClientTransactionCompleted(object sender, EventArgs e)
        {
            SmppTransaction tr = (SmppTransaction)sender;
            RemoveClientTransaction(tr);            
        }

        private void WireUpServerTrEvents(SmppTransaction transaction)
        {
            transaction.TransactionCompleted += new EventHandler(transaction_ServerTransactionCompleted);
        }

        private void WireDownServerTrEvents(SmppTransaction transaction)
        {
            transaction.TransactionCompleted -= new EventHandler(transaction_ServerTransactionCompleted);
        }

        /// <summary>
        /// Removal comes first, then a timed-out or terminated deliver transaction is logged with
        /// its request text and sequence number; other completion states log nothing here.
        /// </summary>
        void transaction_ServerTransactionCompleted(object sender, EventArgs e)
        {
            
            SmppTransaction tr = (SmppTransaction)sender;
            
            RemoveServerTransaction(tr);
            if(tr.State == TransactionState.Timedout)
            {
                logger.LogWithCode(LogCodes.DebugSmppTransactionTimedOut, new object[] { tr.Request.ToString(), tr.Request.PduHeader.SequenceNumber });
            }
            else if(tr.State == TransactionState.Terminated)
            {
                logger.LogWithCode(LogCodes.WarnSmppTransactionTerminated, new object[] { tr.Request.ToString(), tr.Request.PduHeader.SequenceNumber });
            }
            // the reason for this if statement is not cross layer event handling
            // as the transactionmanager should only care about responses of a transaction
            // and handle it not take any further actions. this is a very specific one
            if(tr.Request.PduHeader.CommandId == CommandType.DeliverSm)
            {
                // Raised for every completed deliver_sm, timed-out and terminated ones included,
                // so listeners must check the transaction state themselves.
                OnDeliverTransactionCompleted(new TransactionTransportEventArgs(tr as MessageCarrierTransaction));
            }

        }
        #endregion

        #region Remove transaction

        /// <summary>
        /// Removal keys on the transaction Id while insertion keyed on the request's sequence
        /// number, so the two must be equal for the entry to leave the table.
        /// </summary>
        private void RemoveServerTransaction(SmppTransaction removeableTR)
        {
            WireDownServerTrEvents(removeableTR);
            smppServerOriginatedTransactions.TryRemove(removeableTR.Id);
        }

        private void RemoveClientTransaction(SmppTransaction removeableTR)
        {
            WireDownClientTrEvents(removeableTR);
            smppClientOriginatedTransactions.TryRemove(removeableTR.Id);
        }
        #endregion
        #region event callback
        /// <summary>
        /// Requests go to the dispatcher; any other PDU is treated as a response and looked up only
        /// among server-originated transactions. Example: a deliver_sm with sequence 42 times out
        /// and is removed; a late deliver_sm_resp with sequence 42 then finds nothing and is only
        /// logged at debug level.
        /// </summary>
        void transport_SmppPduReceived(object sender, SmppPacket e)
        {
            try
            {
                if(e.Pdu is RequestPdu)
                {
                    HandleIncomingRequest(e.Pdu);
                }
                else
                {
                    SmppTransaction sTR;
                    if(smppServerOriginatedTransactions.TryGetValue(e.Pdu.PduHeader.SequenceNumber, out sTR))
                    {
                        sTR.HandleReceivedResponese(e.Pdu as ResponsePdu);
                    }
                    else
                    {
                        logger.LogWithCode(LogCodes.DebugSmppTimedoutResponseReceived, new object[]{e.Pdu.ToString(),e.Pdu.PduHeader.SequenceNumber});
                    }
                }
            }
            catch (Exception)
            {
                e.Pdu.GetBytes();                               
                // Exceptions from handling stop here and are logged, not passed back to the
                // transport that raised the event.
                logger.LogWithCode(LogCodes.ErrorCannotHandleSmppPdu, new object[] { });
                
            }            
        }
        #region IncomingRequestsHandling

        private void HandleIncomingRequest(Pdus.SmppPdu request)
        {            
            // Dispatch is by command id. The bind branch sits last because it tests the PDU type,
            // not a single id.
            // A data_sm from the client carries a message to send as a submit_sm does.
            if(request.PduHeader.CommandId == CommandType.SubmitSm || request.PduHeader.CommandId == CommandType.DataSm)
            {
                HandleSubmitRequest(request);
            }
            else if( request.PduHeader.CommandId == CommandType.EnquireLink)
            {
                // Keepalive listeners are notified before the enquire_link_resp goes out.
                OnKeepAliveReceived();
                var resp = ((RequestPdu)request).CreateResponse();
                transport.Send(resp);
            }
            else if (request.PduHeader.CommandId == CommandType.UnBind)
            {
                // The ESME closes the connection once it has the unbind_resp.
                transport.Send(((RequestPdu)request).CreateResponse());
            }
            else if (request.PduHeader.CommandId == CommandType.QuerySm)
            {
                var query = (QuerySmRequest)request;
                // query_sm waits on the layer above: a transaction is stored and QueryInfoRequired
                // raised, and SendQueryResponse later answers it.
                CreateQuerySmResponseTransaction(query);
            }
            else if (request.PduHeader.CommandId == CommandType.CancelSm)
            {
                // The cancel_sm_resp is sent before CancelSmsRequired is raised, so nothing the
                // listeners do can change the status the client receives.
                var resp = ((RequestPdu)request).CreateResponse();
                transport.Send(resp);
                var cancel = (CancelSmRequest)request;
                OnCancelSmsSubmission(new CancelEventArgs(cancel.ServiceType, cancel.MessageId,cancel.SourceAddress.Address,cancel.DstAddress.Address));
            }
            else if(request is BindRequest)
            {
                HandlerBindRequest(request);                
            }
            else
            {
                // Any other request is logged and gets no response from this class.
                logger.LogWithCode(LogCodes.ErrorIncomingRequestProcessFailed, new object[] { request });
            }

        }

        /// <summary>
        /// Decodes the recieved pdu into an envelope.
        /// </summary>
        private void HandleSubmitRequest(Pdus.SmppPdu pdu)
        {

            // Only PDUs already checked to be RequestPdu reach here, so this cast does not yield
            // null.
            var request = pdu as RequestPdu;
            try
            {

                Envelope envelope =  envelopeFactory.GetEnvelopeFromPdu(pdu);                                
                if(envelope == null)
                {
                    // A null envelope gets the response exactly as CreateResponse builds it, with
                    // no transaction stored and no event raised.
                    ResponsePdu response = request.CreateResponse();
                    transport.Send(response);
                    
                }
                else
                {
                    CreateSubmitSmResponseTransaction(request, envelope);
                }

                

            }
            catch (Exception ex)
            {
                logger.LogWithCode(LogCodesServer.ErrorAtGetEnvelopeFromPdu, new object[] { pdu, ex.Message });
                // If decoding throws, the client still gets a response, with ESME_GENERR as
                // command status.
                ResponsePdu response = request.CreateResponse();
                response.PduHeader.CommandStatus = SmppErrorCode.ESME_GENERR;
                transport.Send(response);
            }
            
        }

        private void HandlerBindRequest(SmppPdu request)
        {

            // Only transceiver, transmitter and receiver binds create a transaction; any other
            // BindRequest gets no response and no log.
            if(request.PduHeader.CommandId == CommandType.BindTransceiver ||
                request.PduHeader.CommandId == CommandType.BindTransmitter ||
                request.PduHeader.CommandId == CommandType.BindReceiver)
            {
                CreateBindResponseTransaction(request as RequestPdu);
            }
        }
        #endregion

        #endregion
        #region transaction create and event

        /// <summary>
        /// Maps the stored request's command id: bind_receiver gives Receiver, bind_transmitter
        /// gives Transmitter, and anything else gives Transceiver, which includes a submit or query
        /// id. An id not in the client table, for example after its transaction completed and was
        /// removed, throws.
        /// </summary>
        public PridaRa.Config.SmppBindMode GetBindMode(UInt32 trId)
        {
            SmppTransaction transaction;
            
            if (smppClientOriginatedTransactions.TryGetValue(trId, out transaction))
            {
                switch (transaction.Request.PduHeader.CommandId)
                {
                    case CommandType.BindReceiver:
                        return PridaRa.Config.SmppBindMode.Receiver;
                    case CommandType.BindTransmitter:
                        return PridaRa.Config.SmppBindMode.Transmitter;
                    default:
                        return PridaRa.Config.SmppBindMode.Transceiver;
                }
            }
            else
            {
                throw new Exception("Unknown bind request");
            }
        }
        /// <summary>
        /// Sends the bind response, with ESME_RBINDFAIL when refused, then stops the transaction.
        /// An id no longer in the table is ignored without a log, while SendSubmitResponse logs
        /// that case.
        /// </summary>
        public void SendBindRespone(UInt32 trId, bool isallowed)
        {
            
            SmppTransaction transaction;
            if(smppClientOriginatedTransactions.TryGetValue(trId, out transaction))
            {
                var response = transaction.Request.CreateResponse();
                if(!isallowed)
                {
                    response.PduHeader.CommandStatus = SmppErrorCode.ESME_RBINDFAIL;
                }
                transport.Send(response);
                transaction.Stop();
            }

        }

        /// <summary>
        /// errorCode becomes the command status as given, success included; the transaction is
        /// stopped after the send.
        /// </summary>
        public void SendSubmitResponse(UInt32 trId, SmppErrorCode errorCode)
        {
            SmppTransaction transaction;
            if (smppClientOriginatedTransactions.TryGetValue(trId, out transaction))
            {
                var response = transaction.Request.CreateResponse();
                response.PduHeader.CommandStatus = errorCode;
                transport.Send(response);
                transaction.Stop();
            }
            else
            {
                logger.LogWithCode(LogCodesServer.DebugCannotFindTransactionInCach, new object[] { "Submit" });
            }
        }

        /// <summary>
        /// The final date string is sent as given, with no formatting here, and the message id is
        /// copied from the stored query_sm. An unknown id is ignored.
        /// </summary>
        public void SendQueryResponse(UInt32 trId, String finalDate, SmppMessageState msgState)
        {
            SmppTransaction transaction;
            if (smppClientOriginatedTransactions.TryGetValue(trId, out transaction))
            {
                QuerySmResp response = transaction.Request.CreateResponse() as QuerySmResp;
                // The message state enum is sent as a single byte in the message state field.
                response.MessageState = (byte)msgState;
                response.FinalDate = finalDate;
                response.MessageId = (transaction.Request as QuerySmRequest).MessageId;
                transport.Send(response);
                transaction.Stop();
            }
        }

        /// <summary>
        /// The transaction is stored and started before ClientAuthenticationRequired is raised, so
        /// a handler that answers at once through SendBindRespone finds it in the table.
        /// </summary>
        public void CreateBindResponseTransaction(RequestPdu request)
        {            
            var transaction = new BindResponeTransaction(transport, request, TimoutPeriod);
            WireUpClientTrEvents(transaction);
            
            smppClientOriginatedTransactions.TryAdd(request.PduHeader.SequenceNumber, transaction);
            transaction.Start();
            OnClientAuthenticationRequired(new BindReqestEventArgs(transaction.Id, (request as BindRequest)));
        }

        public void CreateSubmitSmResponseTransaction(RequestPdu request, Envelope envelope)
        {
            var transaction = new SubmitSmResponseTransaction(transport, request, TimoutPeriod);
            WireUpClientTrEvents(transaction);
            // If a request with the same sequence number is still pending, TryAdd fails and the
            // new transaction is neither started nor announced, so that request gets no response.
            // Example: two submit_sm with sequence 7 before the first is answered; only the first
            // reaches SubmittedEnvelopeReceived.
            if (smppClientOriginatedTransactions.TryAdd(request.PduHeader.SequenceNumber, transaction))
            {
                transaction.Start();
                OnSubmittedEnvelopeReceived(new SubmitedEnvelopeEventargs(transaction.Id, envelope));
            }
        }

        public void CreateQuerySmResponseTransaction(QuerySmRequest request)
        {
            var transaction = new QuerySmResponseTransaction(transport, request, TimoutPeriod);
            WireUpClientTrEvents(transaction);
            // Same duplicate rule as for submit: a query whose sequence number is still pending is
            // neither started nor announced.
            if (smppClientOriginatedTransactions.TryAdd(request.PduHeader.SequenceNumber, transaction))
            {
                transaction.Start();
                OnQueryInfoRequired(new QueryInfoEventArgs(transaction.Id, request.MessageId,request.SourceAddress.Address));
            }
        }

        /// <summary>
        /// The deliver_sm is stored under its own sequence number so the client's deliver_sm_resp
        /// can be matched in transport_SmppPduReceived. The caller must pick a number not already
        /// pending, because a failed TryAdd leaves the older transaction in the table.
        /// </summary>
        public void CreateDeliverSmTransaction(DeliverSm request, string envelopeId)
        {            
            var transaction = new DeliverSmTransaction(transport, request, envelopeId, TimoutPeriod);
            WireUpServerTrEvents(transaction);
            smppServerOriginatedTransactions.TryAdd(request.PduHeader.SequenceNumber, transaction);
            transaction.Start();
        }
        #region Event handling
        /// <summary>
        /// Each On* method raises its event only when a handler is attached, on the thread that
        /// called it.
        /// </summary>
        private void OnClientAuthenticationRequired(BindReqestEventArgs e)
        {
            if (ClientAuthenticationRequired != null)
            {
                this.ClientAuthenticationRequired(this, e);
            }
        }

        private void OnDeliverTransactionCompleted(TransactionTransportEventArgs ev)
        {
            if(DeliverSmTransacitonCompleted != null)
            {
                DeliverSmTransacitonCompleted(this, ev);
            }
        }

        private void OnKeepAliveReceived()
        {
            if(KeepaliveReceived != null)
            {
                KeepaliveReceived(this, new EventArgs());
            }
        }

        private void OnSubmittedEnvelopeReceived(SubmitedEnvelopeEventargs e)
        {
            if(SubmittedEnvelopeReceived != null)
            {
                SubmittedEnvelopeReceived(this, e);
            }
        }

        private void OnQueryInfoRequired(QueryInfoEventArgs e)
        {
            if (QueryInfoRequired != null)
            {
                QueryInfoRequired(this, e);
            }
        }

        private void OnCancelSmsSubmission(CancelEventArgs e)
        {
            if (CancelSmsRequired != null)
            {
                CancelSmsRequired(this, e);
            }
        }
        #endregion

        #endregion
    }
}
