/*
 * Serves a bound SMPP client session. It relays the client's submits, queries and cancels from the
 * transaction manager to the server client and sends their responses back. It also turns outgoing
 * envelopes into deliver_sm transactions whose outcomes are tracked in the deliver registry. A
 * repeating 60-second timer and a flag shared with the keepalive handler under a lock close the
 * session after a whole interval passes without a keepalive. Handlers subscribed in the
 * constructor are removed in ChangeState, so after a transition only the new state reacts to
 * transport events.
 */
using System;
using System.Threading;
using GarmeNia;
using BrireRex.Log;
using BrireRex.SmppServer;
using VeltaBex.Message.SMS;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;

namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession.States
{
    internal class StateBoundTRx : StateServerClientBase
    {
        /// <summary>
        /// Elapsed repeats every interval on a thread-pool thread, so the flag it reads is guarded
        /// by keepaliveLock.
        /// </summary>
        System.Timers.Timer keepAliveT = null;
        SmppOutPduProvider pduProvider = null;
        private Object keepaliveLock = null;
        /// <summary>
        /// Starts true, so the first tick after binding only clears it; a client that never sends a
        /// keepalive is closed at the second tick, about 120 s after the bind.
        /// </summary>
        bool isConnectionAlive = true;

        /// <summary>
        /// Server původně vždy přechází do tohoto stavu poté co validuje přihlašovací údaje.
        /// Obecně musí upozornit na přihlášení klienta.
        /// </summary>
        /// <param name="client"></param>
        public StateBoundTRx(SmppServerClient client) :
            base(client)
        {
            // Every handler added here is removed by the same method in ChangeState; otherwise the
            // discarded state would keep handling events of the shared transaction manager.
            base.Trmanager.ConnectionClosedByRemote += base.Trmanager_ConnectionClosedByRemote;
            base.Trmanager.KeepaliveReceived += new EventHandler(Trmanager_KeepaliveReceived);
            base.Trmanager.DeliverSmTransacitonCompleted += new EventHandler<TransactionTransportEventArgs>(Trmanager_DeliverSmTransacitonCompleted);
            base.Trmanager.SubmittedEnvelopeReceived += Trmanager_SubmittedEnvelopeReceived;
            base.Trmanager.QueryInfoRequired += Trmanager_QueryInfoRequired;
            base.Trmanager.CancelSmsRequired += Trmanager_CancelSmsRequired;
            this.pduProvider = new SmppOutPduProvider(140);
            this.keepaliveLock = new Object();
            this.keepAliveT = new System.Timers.Timer(60000d);
            this.keepAliveT.Elapsed += new System.Timers.ElapsedEventHandler(keepAliveT_Check_Elapsed);
            this.keepAliveT.Start();
        }

        void Trmanager_CancelSmsRequired(object sender, CancelEventArgs e)
        {
            this.serverClient.OnCancelSmsRequired(e);
        }

        void Trmanager_QueryInfoRequired(object sender, QueryInfoEventArgs e)
        {
            this.serverClient.OnQueryInfoRequired(e);
        }

        void Trmanager_SubmittedEnvelopeReceived(object sender, SubmitedEnvelopeEventargs e)
        {
            this.serverClient.OnSubmittedEnvelopeReceived(e);
        }

        public override void SendSubmitResponse(uint trid, SmppErrorCode errorCode)
        {
            base.Trmanager.SendSubmitResponse(trid, errorCode);
        }

        public override void SendQueryInfoToClient(uint transactionId, string finalDate, SmppMessageState msgState)
        {
            base.Trmanager.SendQueryResponse(transactionId, finalDate, msgState);
        }

        void Trmanager_DeliverSmTransacitonCompleted(object sender, TransactionTransportEventArgs e)
        {
            EnvelopeDeliverProcessingHelper ehelper = null;

            // DeliverSms registers only text SMS, so completions for delivery reports find no
            // helper and are ignored.
            if (this.DeliverEnvelopeRegistry.GetOutEnvelope(e.GetEnvelopeId(), out ehelper))
            {
                string error = "";

                if (e.IsTransactionCompleted())
                {
                    if (e.HasError(out error))
                    {
                        ehelper.AddHistory(error);
                        serverClient.OnProcessedSmsStatusChanged(new SmppEnvelopeStatusEventArgs(ehelper.Envelope.MessageId, ehelper.Envelope.ExtensionCreatedby, SmppProcessingStatus.FailedInTransaction));
                    }
                    else
                    {
                        ehelper.AddResponseId(e.GetEnvelopeId());

                        if (ehelper.TotalPartCount > 1)
                            Logger.LogWithCode(LogCodesServer.InfoEnelopePartSent, ehelper.GetPartnum());

                        // The helper was created with the PDU count in DeliverSms. Once it reports
                        // the submit complete, it is removed and Sent is raised. TryRemove
                        // returning false stops a second Sent if the entry is already gone.
                        if (ehelper.SumbitIsCompleted())
                        {
                            if (this.DeliverEnvelopeRegistry.TryRemove(e.GetEnvelopeId(), out ehelper))
                            {
                                serverClient.OnProcessedSmsStatusChanged(new SmppEnvelopeStatusEventArgs(ehelper.Envelope.MessageId, ehelper.Envelope.ExtensionCreatedby, SmppProcessingStatus.Sent));
                            }
                        }
                    }
                }
                else
                {
                    // Termination is only logged with the request and its sequence number; a
                    // failure status is raised only when HasError reports an error.
                    if (e.IsTransactionTerminated())
                    {
                        Logger.LogWithCode(LogCodes.WarnSmppTransactionTerminated, e.CarrierTransaction.Request.ToString(), e.CarrierTransaction.Request.PduHeader.SequenceNumber);
                    }
                    
                    if (e.HasError(out error))
                    {
                        ehelper.AddHistory(error);
                        serverClient.OnProcessedSmsStatusChanged(new SmppEnvelopeStatusEventArgs(ehelper.Envelope.MessageId, ehelper.Envelope.ExtensionCreatedby, SmppProcessingStatus.FailedInTransaction));
                    }
                }
            }
        }

        /// <summary>
        /// Control connection is still alive.
        /// Only every 1 check.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void keepAliveT_Check_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Keeps the test-and-clear here atomic with the set in Trmanager_KeepaliveReceived,
            // which may run on another thread.
            lock (keepaliveLock)
            {
                if (isConnectionAlive)
                {
                    isConnectionAlive = false;
                }
                else
                {
                    // No keepalive arrived since the previous tick: the transport manager is
                    // stopped and the state moves to StateClosed, whose ChangeState also stops
                    // this timer.
                    Logger.LogWithCode(LogCodesServer.InfoMissingKeepAlive, serverClient.Username);
                    this.Trmanager.Stop();
                    ChangeState(new StateClosed(serverClient));
                }
            }
        }

        private void Trmanager_KeepaliveReceived(object sender, EventArgs e)
        {
            lock (keepaliveLock)
            {
                this.isConnectionAlive = true;
            }
        }

        /// <summary>
        /// Returns Accepted as soon as the PDUs exist and their transactions are created. The final
        /// outcome of a text SMS reaches the server client later, through the completion handler.
        /// </summary>
        public override SmppProcessingStatus DeliverSms(Envelope envelope)
        {
            System.Collections.Generic.List<DeliverSm> deliverPduList;

            try
            {
                deliverPduList = pduProvider.CreateDeliverPdusforEnvelope(envelope);

                if (envelope is EnvelopeSMSText)
                {
                    if (deliverPduList.Count > 1)
                        Logger.LogWithCode(LogCodes.InfoDriverEncodingPduCount, deliverPduList.Count);

                    // The helper is registered before any transaction is created, so an early
                    // completion can find it.
                    this.DeliverEnvelopeRegistry.AddEnvelope(envelope.MessageId, new EnvelopeDeliverProcessingHelper(envelope, deliverPduList.Count));
                }
                else
                {
                    Logger.LogWithCode(LogCodesServer.InfoSendDeliveryReport, envelope.ToString(), serverClient.Username);

                    if (deliverPduList.Count > 1)
                        Logger.LogWithCode(LogCodesServer.InfoSendDeliveryReportPduCount, deliverPduList.Count);
                }
            }
            catch (Exception)
            {
                // Any exception from PDU creation, logging or registration lands here before any
                // transaction is created, so nothing is sent.
                envelope.History.Add("Error while pdu generating.");
                return SmppProcessingStatus.FailedatParsing;
            }

            // Each PDU gets its own transaction, all carrying the envelope's MessageId, the key
            // the registry helper was stored under.
            foreach (DeliverSm pdu in deliverPduList)
            {
                Trmanager.CreateDeliverSmTransaction(pdu, envelope.MessageId);
            }

            return SmppProcessingStatus.Accepted;
        }

        /// <summary>
        /// Stops the timer and detaches every handler the constructor added before publishing the
        /// new state, so the old state cannot close or re-report the session afterwards.
        /// </summary>
        protected override void ChangeState(StateServerClientBase newState)
        {
            this.keepAliveT.Stop();
            this.keepAliveT.Elapsed -= new System.Timers.ElapsedEventHandler(keepAliveT_Check_Elapsed);
            this.Trmanager.ConnectionClosedByRemote -= base.Trmanager_ConnectionClosedByRemote;
            this.Trmanager.KeepaliveReceived -= new EventHandler(Trmanager_KeepaliveReceived);
            this.Trmanager.DeliverSmTransacitonCompleted -= new EventHandler<TransactionTransportEventArgs>(Trmanager_DeliverSmTransacitonCompleted);
            this.Trmanager.SubmittedEnvelopeReceived -= Trmanager_SubmittedEnvelopeReceived;
            this.Trmanager.QueryInfoRequired -= Trmanager_QueryInfoRequired;
            this.Trmanager.CancelSmsRequired -= Trmanager_CancelSmsRequired;
            this.serverClient.CurrentState = newState;
        }

        /// <summary>
        /// The transport is stopped first, then the state moves to StateClosed.
        /// </summary>
        public override void CloseConnection()
        {
            this.Trmanager.Stop();
            this.ChangeState(new StateClosed(serverClient));
        }
    }
}
