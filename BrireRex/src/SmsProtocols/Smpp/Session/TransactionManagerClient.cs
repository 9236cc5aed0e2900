/*
 * Client side of an SMPP session: it opens the transport, sends each outgoing request as a
 * transaction keyed by its PDU sequence number, and routes every incoming PDU. Responses are
 * matched to their pending transaction by sequence number, while incoming requests (deliver_sm,
 * data_sm, enquire_link, unbind) are answered at once. When a transaction finishes,
 * transaction_TransactionCompleted removes it from the map and raises the event for its kind:
 * bind, unbind, keep-alive or submit. BindClientToServer has to run first, because it creates the
 * transport that Stop and every Create*Transaction method use. A close by the remote side runs
 * Stop and then the base class notification.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrireRex.Log;
using GarmeNia;
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session.ClientSession;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using log4net;
using PridaRa;
using PridaRa.Config;
using VeltaBex.Message.SMS;

namespace BrireRex.SmsProtocols.Smpp.Session
{
    internal class TransactionManagerClient : TransactionManagerBase
    {
        #region Fields
        /// <summary>
        /// Pending transactions, keyed by the sequence number of their request PDU; an entry lives
        /// from its Create*Transaction call until its TransactionCompleted fires or
        /// ClearTransactions runs.
        /// </summary>
        ConcurrentDictionaryEx<uint, SmppTransaction> smppTransactions;
        /// <summary>
        /// Null until BindClientToServer runs, and replaced by a new instance on every call to it.
        /// </summary>
        private ClientTransportLayer transport;
        #endregion

        #region Events
        public event EventHandler<BindCompletedEventArgs> BindTransactionCompleted;
        public event EventHandler<KeepAliveTransCompEventArgs> KeepAliveTransactionCompleted;
        public event EventHandler<TransactionTransportEventArgs> SubmitTransactionCompleted;
        public event EventHandler<EnvelopeEventArgs> EnvelopeReceived;
        public event EventHandler UnbindTransactionCompleted;
        #endregion
        /// <summary>
        /// Each transaction's timeout is SubmitTimeOut times 1000, so a setting of 30 gives 30000.
        /// </summary>
        private PridaRa.Config.ConfigSmppDriver config;
        public TransactionManagerClient(ILog logger, PridaRa.Config.ConfigSmppDriver smppconfig)
            : base(logger)
        {
            // The same lock object guards both Stop and ClearTransactions.
            locker = new object();
            config = smppconfig;
            // Builds envelopes from incoming deliver_sm and data_sm PDUs, using the delivery
            // report date format from the configuration.
            envelopeFactory = new SmppEnvelopeFactory(logger, new Pdus.SmppSpecificVariablesConfig(smppconfig.DeliveryreportDateFormat));
            smppTransactions = new ConcurrentDictionaryEx<uint, SmppTransaction>();
        }

        /// <summary>
        /// Stops and disposes every pending transaction, then empties the map; any exception is
        /// caught and dropped, so it never reaches the caller.
        /// </summary>
        public void ClearTransactions()
        {
            try
            {
                lock (locker)
                {
                    foreach (SmppTransaction transaction in smppTransactions.Values)
                    {
                        transaction.Stop();
                        transaction.Dispose();
                    }
                    smppTransactions.Clear();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns true as soon as the connection is made and the bind has been sent as a
        /// transaction; the bind's real outcome arrives later through BindTransactionCompleted. On
        /// a failed connection it returns false and no bind is created.
        /// </summary>
        public bool BindClientToServer(BindRequest bindreq, string host, int port)
        {
            transport = new ClientTransportLayer(logger);
            // The handlers are attached before CreateTransport, so any PDU that arrives right
            // after the connect is already routed.
            transport.ConnectionClosedByRemote += new EventHandler(transport_ConnectionClosedByRemote);
            transport.SmppPduReceived += new EventHandler<SmppPacket>(transport_SmppPduReceived);
            if (transport.CreateTransport(host, port))
            {
                CreateBindTransatcion(bindreq);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Requests go to HandleIncomingRequest, and anything else is treated as a response. For
        /// example, a submit_sm sent with sequence number 7 is matched to the submit_sm_resp that
        /// carries 7. A response with no entry, because its transaction already timed out or was
        /// removed, is only logged.
        /// </summary>
        private void transport_SmppPduReceived(object sender, SmppPacket e)
        {
            try
            {
                if (e.Pdu is RequestPdu)
                {
                    HandleIncomingRequest(e.Pdu);
                }
                else
                {
                    //search only for transactions of response's owner
                    SmppTransaction transaction;

                    if (smppTransactions.TryGetValue(e.Pdu.PduHeader.SequenceNumber, out transaction))
                    {
                        transaction.HandleReceivedResponese(e.Pdu as ResponsePdu);
                    }
                    else
                    {
                        ILogEx.LogWithCode(logger, LogCodes.DebugSmppTimedoutResponseReceived, e.Pdu.ToString(), e.Pdu.PduHeader.SequenceNumber);
                    }
                }
            }
            catch (Exception)
            {
                // The failure is logged together with the raw PDU bytes and then dropped, so one
                // bad PDU does not stop later ones from being handled.
                byte[] pduRaw = e.Pdu.GetBytes();
                ILogEx.LogWithCode(logger, LogCodes.ErrorCannotHandleSmppPdu, e.Pdu, pduRaw);
            }
        }

        private void transport_ConnectionClosedByRemote(object sender, EventArgs e)
        {
            // Stop runs before the base notification, so anyone listening to that notification
            // already sees a closed transport and an empty transaction map.
            Stop();
            base.OnConnectionClosedByRemote();
        }

        /// <summary>
        /// Stop each transaction in transaction manager and clear them.
        /// </summary>
        public void Stop()
        {
            // Stop needs a transport, so calling it before BindClientToServer throws, and any
            // exception is rethrown to the caller.
            try
            {
                transport.CloseTransport();
                // The new delegate is equal to the one attached in BindClientToServer (same
                // target, same method), so this removes that subscription.
                transport.SmppPduReceived -= new EventHandler<SmppPacket>(transport_SmppPduReceived);
                transport.ConnectionClosedByRemote -= new EventHandler(transport_ConnectionClosedByRemote);
                lock (locker)
                {
                    // ClearTransactions takes the same lock again; C# locks are reentrant, so this
                    // nested acquire does not block.
                    ClearTransactions();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CreateBindTransatcion(BindRequest bindRequest)
        {
            // The transaction is wired and registered before Start, so any response that arrives
            // once it is running can already be found by sequence number.
            var transaction = new BindTransaction(transport, bindRequest, config.SubmitTimeOut * 1000);
            WireUpEvents(transaction);
            smppTransactions.TryAdd(bindRequest.PduHeader.SequenceNumber, transaction);
            transaction.Start();
        }

        public void CreateUnBindTransaction(RequestPdu unbindRequest)
        {
            var transaction = new UnbindTransaction(transport, unbindRequest, config.SubmitTimeOut * 1000);
            WireUpEvents(transaction);
            smppTransactions.TryAdd(unbindRequest.PduHeader.SequenceNumber, transaction);
            transaction.Start();
        }

        public void CreateKeepAliveTransaction(GenericRequestPdu request)
        {
            var transaction = new KeepAliveTransaction(transport, request, config.SubmitTimeOut * 1000);
            WireUpEvents(transaction);
            smppTransactions.TryAdd(request.PduHeader.SequenceNumber, transaction);
            transaction.Start();
        }

        public void CreateSubmitTransaction(SubmitSm request,string envelopeId)
        {
            // The envelope id stays with the transaction so that SubmitTransactionCompleted
            // handlers can link the result back to their envelope.
            var transaction = new SubmitTransaction(transport, request, envelopeId, config.SubmitTimeOut * 1000);
            WireUpEvents(transaction);
            smppTransactions.TryAdd(request.PduHeader.SequenceNumber, transaction);
            transaction.Start();

        }



        /// <summary>
        /// Entries are added under the request's sequence number but removed by the transaction's
        /// Id, so the two must hold the same value for the removal to find the entry.
        /// </summary>
        private void RemoveTransaction(SmppTransaction removeableTR)
        {
            WireDownEvents(removeableTR);
            smppTransactions.TryRemove(removeableTR.Id);
        }
        private void WireUpEvents(SmppTransaction transaction)
        {
            transaction.TransactionCompleted += new EventHandler(transaction_TransactionCompleted);
        }

        private void WireDownEvents(SmppTransaction transaction)
        {
            transaction.TransactionCompleted -= new EventHandler(transaction_TransactionCompleted);
        }

        /// <summary>
        /// The transaction is removed first, so a late response to it falls into the timed-out
        /// branch of transport_SmppPduReceived. After that, timeouts and terminations are logged,
        /// and the matching completion event is raised.
        /// </summary>
        void transaction_TransactionCompleted(object sender, EventArgs e)
        {
            SmppTransaction transaction = (SmppTransaction)sender;



            RemoveTransaction(transaction);
            if (transaction.State == TransactionState.Timedout)
            {
                ILogEx.LogWithCode(logger, LogCodes.DebugSmppTransactionTimedOut, transaction.Request.ToString(), transaction.Request.PduHeader.SequenceNumber);
            }
            else if (transaction.State == TransactionState.Terminated)
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnSmppTransactionTerminated, transaction.Request.ToString(), transaction.Request.PduHeader.SequenceNumber);
            }
            // Submits are detected by command id, and the cast relies on every submit_sm being
            // carried by a SubmitTransaction, as CreateSubmitTransaction does.
            if (transaction.Request.PduHeader.CommandId == CommandType.SubmitSm)
            {
                SubmitTransaction requestTransaction = (SubmitTransaction)transaction;
                OnSubmitTransactionCompleted(new TransactionTransportEventArgs(requestTransaction));

            }
            else if (transaction is BindTransaction)
            {
                //handle bind transaction completed
                BindTransaction bindTransaction = (BindTransaction)transaction;
                // The result stays Failed unless the transaction completed and the bind_resp
                // status is ESME_ROK. A timeout, a termination or any non-zero status, such as a
                // rejected password, all report Failed.
                BindResult result = BindResult.Failed;

                if (transaction.State == TransactionState.Completed)//it will be timeout or terminate
                {
                    switch (bindTransaction.Response.PduHeader.CommandStatus)
                    {
                        case SmppErrorCode.ESME_ROK:
                            result = BindResult.Successfull;
                            break;
                        default:
                            break;
                    }
                }
                // The transaction is passed along so that handlers can read its request and
                // response.
                var args = new BindCompletedEventArgs(result, bindTransaction);
                OnBindTransactionCompleted(args);

            }
            else if (transaction is UnbindTransaction)
            {
                //handle unbind transaction completed
                OnUnbindTransactionCompleted();
            }
            else if (transaction is KeepAliveTransaction)
            {
                //handle keep alive transaction completed
                OnKeepAliveTransactionCompleted(new KeepAliveTransCompEventArgs(transaction));
            }
        }

        /// <summary>
        /// Message-carrying requests are acknowledged and turned into envelopes, keep-alives and
        /// unbinds are only acknowledged, and any other request is only logged.
        /// </summary>
        private void HandleIncomingRequest(SmppPdu request)
        {
            // A data_sm from the server carries a message as a deliver_sm does.
            if (request.PduHeader.CommandId == CommandType.DeliverSm || request.PduHeader.CommandId == CommandType.DataSm)
            {
                MessageCarrierPdu deliverSm = (MessageCarrierPdu)request;

                // The response goes out before the envelope is built, so the server gets it even
                // if GetEnvelopeFromPdu throws; that exception is then logged by
                // transport_SmppPduReceived.
                transport.Send(deliverSm.CreateResponse());

                Envelope env = this.envelopeFactory.GetEnvelopeFromPdu(deliverSm);
                // When the factory returns null, the PDU has been acknowledged but no
                // EnvelopeReceived is raised.
                if (env != null)//it is not deliver transsaction response pdu
                {
                    OnEnvelopeReceived(env);
                }
            }
            else if (request.PduHeader.CommandId == CommandType.EnquireLink || request.PduHeader.CommandId == CommandType.UnBind)
            {
                // Keep-alives and unbinds are answered at once; the server closes the connection
                // once it has the unbind_resp.
                transport.Send(((RequestPdu)request).CreateResponse());
            }
            else
            {
                // Any other request is logged and gets no response.
                ILogEx.LogWithCode(logger, LogCodes.ErrorIncomingRequestProcessFailed, request);
            }
        }

        private void OnBindTransactionCompleted(BindCompletedEventArgs eventArgs)
        {
            // The handler is copied to a local before the null check, so an unsubscribe on another
            // thread between the check and the call cannot leave a null to invoke; the other On*
            // methods follow the same pattern.
            EventHandler<BindCompletedEventArgs> handler = BindTransactionCompleted;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        private void OnKeepAliveTransactionCompleted(KeepAliveTransCompEventArgs ev)
        {
            EventHandler<KeepAliveTransCompEventArgs> handler = KeepAliveTransactionCompleted;
            if (handler != null)
            {
                handler(this, ev);
            }
        }

        private void OnUnbindTransactionCompleted()
        {
            EventHandler handler = UnbindTransactionCompleted;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnSubmitTransactionCompleted(TransactionTransportEventArgs ev)
        {
            EventHandler<TransactionTransportEventArgs> handler = SubmitTransactionCompleted;
            if (handler != null)
            {

                handler(this, ev);
            }
        }

        /// <summary>
        /// Protected, so subclasses can raise EnvelopeReceived as well.
        /// </summary>
        protected void OnEnvelopeReceived(Envelope envelope)
        {
            EventHandler<EnvelopeEventArgs> handler = EnvelopeReceived;
            if (handler != null)
            {
                handler(this, new EnvelopeEventArgs(envelope));
            }
        }

        /// <summary>
        /// Sends a PDU outside the transaction map, so no timeout applies and any response to it
        /// ends in the timed-out log branch; send errors are swallowed.
        /// </summary>
        public void DebugSendPdu(BrireRex.SmsProtocols.Smpp.Pdus.SmppPdu pdu)
        {
            try
            {
                transport.Send(pdu);
            }
            catch (Exception) { }
        }
    }
}
