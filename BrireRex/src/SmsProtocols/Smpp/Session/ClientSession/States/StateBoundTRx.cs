/*
 * Handles a client session once it is bound. On creation it subscribes to the transaction
 * manager's keep-alive, unbind, submit, inbound-envelope and remote-close events, and it starts a
 * repeating keep-alive timer. SubmitEnvelope turns an envelope into SubmitSm PDUs, records the
 * envelope in the delivery report registry with its part count, and opens one submit transaction
 * per PDU. The submit-completion callback later finds the envelope by id and raises status updates
 * on the client. Every path out of the state goes through ChangeState, which stops the timer and
 * detaches every handler before it replaces Client.CurrentState. Closing the session also stops
 * the manager, clears its transactions and raises the client's session-closed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using System.Timers;
using BrireRex.Drivers.Common;
using GarmeNia;
using BrireRex.Log;
using BrireRex.Utils;
using VeltaBex.MessageQueue;
using VeltaBex.Message.SMS;
using PridaRa;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession.States
{
    class StateBoundTRx : StateClientSmppSessionBase
    {
        /// <summary>
        /// The interval is Config.KeepAlivePeriod in seconds, multiplied by 1000 for milliseconds,
        /// so a value of 30 gives 30000 ms; Elapsed runs on a thread-pool thread.
        /// </summary>
        System.Timers.Timer keepAliveT;
        /// <summary>
        /// One PDU provider serves every SubmitEnvelope call made while this state is current.
        /// </summary>
        SmppOutPduProvider pduProvider;
        /// <summary>
        /// This is the client's own registry instance, so entries added in SubmitEnvelope are found
        /// again by the submit-completion callback.
        /// </summary>
        IDeliveryReportRegistry outenvRegister;

        public StateBoundTRx(SmppClient client)
            : base(client)
        {
            this.pduProvider = new SmppOutPduProvider(140);
            outenvRegister = client.outRegister;

            // Each handler attached here is detached in ChangeState; otherwise a replaced state
            // instance would keep reacting to manager events alongside its successor.
            TrsManager.KeepAliveTransactionCompleted += TrsManager_KeepAliveTransactionCompleted;
            TrsManager.UnbindTransactionCompleted += TrsManager_UnbindTransactionCompleted;
            TrsManager.SubmitTransactionCompleted += TrsManager_SubmitTransactionCompleted;
            TrsManager.EnvelopeReceived += TrsManager_EnvelopeReceived;
            TrsManager.ConnectionClosedByRemote += TrsManager_ConnectionClosedByRemote;

            this.keepAliveT = new System.Timers.Timer(Config.KeepAlivePeriod * 1000);
            this.keepAliveT.Elapsed += new ElapsedEventHandler(keepAliveT_Elapsed);
            // The timer starts at once, so the first EnquireLink goes out one full period after
            // the state is created, not immediately.
            this.keepAliveT.Start();
        }

        void TrsManager_ConnectionClosedByRemote(object sender, EventArgs e)
        {
            // Passing false only skips the local-disconnect log line; the state still moves to
            // closed and the closed event is still raised.
            CloseSession(false);
        }

        void TrsManager_EnvelopeReceived(object sender, PridaRa.EnvelopeEventArgs e)
        {
            // Inbound envelopes are passed through unchanged to the client's EnvelopeReceived
            // event.
            Client.RaiseEnvelopeReceived(e.Envelope);
        }

        void TrsManager_UnbindTransactionCompleted(object sender, EventArgs e)
        {
            ILogEx.LogWithCode(Logger, LogCodes.DebugUnbindTransactionCompleted);
            CloseSession();
        }

        void TrsManager_KeepAliveTransactionCompleted(object sender, KeepAliveTransCompEventArgs e)
        {
            // A keep-alive transaction that ends in any state other than Completed, such as an
            // EnquireLink with no answer, tears the session down.
            if (e.Transaction.State != TransactionState.Completed)
            {
                ChangeState(new StateClosed(Client));
                CloseSession();
            }
        }
        
        void keepAliveT_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick only queues an EnquireLink transaction; its outcome arrives later through
            // KeepAliveTransactionCompleted.
            TrsManager.CreateKeepAliveTransaction(new EnquireLink());
        }

        /// <summary>
        /// The steps run in this order: detach handlers and switch to closed, then stop the
        /// manager, drop pending transactions, and finally notify client listeners.
        /// </summary>
        private void CloseSession(bool isLocalClose = true)
        {
            if (isLocalClose)
                ILogEx.LogWithCode(Logger, LogCodes.InfoDriverDisconnectfromRemote);

            ChangeState(new StateClosed(Client));            
            TrsManager.Stop();
            TrsManager.ClearTransactions();
            Client.RaiseSmppSessionClosed();
        }


        #region Is

        /// <summary>
        /// This is the callback method for each transaction's delivery result
        /// delivery results are as following
        /// 1- Succeeded
        /// 2- Failed in carrier
        /// 3- Failed in transport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TrsManager_SubmitTransactionCompleted(object sender, TransactionTransportEventArgs e)
        {
            DeliveryReportRegistryItem envitem;
            // A completion whose envelope id is not in the registry is dropped without raising any
            // status.
            if (!outenvRegister.GetOutEnvelope(e.GetEnvelopeId(), out envitem))
                return; // just return
            
            if (e.IsTransactionCompleted())
            {
                
                string msg;
                if (e.HasError(out msg))
                {
                    Client.RaiseEnvelopeUpdateStatus(new SmppEnvelopeStatusEventArgs(envitem.MessageId, envitem.Owner, SmppProcessingStatus.FailedInTransaction)); 
                }
                else
                {
                    // With delivery reports enabled, each part's reference id is registered so
                    // that a later report can be matched back to this envelope.
                    if (Config.DeliveryReportRequired)
                    {
                        outenvRegister.RegisterForDeliveryPending(e.GetReferenceId(), envitem);
                    }

                    envitem.AddReferenceId(e.GetReferenceId());


                    // For a three-part message, each sent part is logged with its part number and
                    // reference id; a single-part message logs nothing here.
                    if (envitem.TotalPartCount > 1)
                        ILogEx.LogWithCode(Logger, LogCodes.InfoDriverEnelopePartSent, envitem.GetPartnum(), e.GetReferenceId());

                    // check for multipart adn if all parts are sent
                    if (envitem.SubmitIsCompleted())
                    {
                        // The envelope is fetched from the registry again, and Sent is raised once
                        // SubmitIsCompleted reports that every part has been submitted.
                        if (outenvRegister.GetOutEnvelope(e.GetEnvelopeId(), out envitem))
                            Client.RaiseEnvelopeUpdateStatus(new SmppEnvelopeStatusEventArgs(envitem.MessageId, envitem.Owner, SmppProcessingStatus.Sent));
                    }
                }
                return;
            }
            else if (e.IsTransactionTerminated())
            {

                // A terminated transaction logs the request text and its sequence number, then
                // falls through to the general error check below.
                ILogEx.LogWithCode(Logger, LogCodes.WarnSmppTransactionTerminated,
                    e.CarrierTransaction.Request.ToString(),
                    e.CarrierTransaction.Request.PduHeader.SequenceNumber);
            }

            // general fail
            string errmsg;
            // This check is reached for terminated and any other non-completed outcome, and
            // FailedInTransaction is raised only when the arguments report an error.
            if (e.HasError(out errmsg))
            {
                Client.RaiseEnvelopeUpdateStatus(new SmppEnvelopeStatusEventArgs(envitem.MessageId, envitem.Owner, SmppProcessingStatus.FailedInTransaction));
            }
        }
        #endregion


        /// <summary>
        /// Returns FailedatParsing, with a note added to env.History, if building the PDUs or
        /// registering the envelope throws. Otherwise it returns Accepted as soon as the
        /// transactions are created, and the final outcome arrives later through status events.
        /// </summary>
        public override SmppProcessingStatus SubmitEnvelope(VeltaBex.Message.SMS.Envelope env)
        {
            List<SubmitSm> pdus;
            try
            {
                pdus = this.pduProvider.CreatePdusforEnvelope(env, Config.UseTLVUDH4TextMsg, Config.UseTlvMsgPayload, ParseGivenOptionalParamFromConfig());
                if (pdus.Count > 1)
                    ILogEx.LogWithCode(Logger, LogCodes.InfoDriverEncodingPduCount, pdus.Count);
                

                // The item records pdus.Count so that completion can tell when all parts have been
                // submitted. Registering before any transaction exists means even a fast
                // completion finds the entry.
                outenvRegister.AddEnvelope(env.MessageId, new DeliveryReportRegistryItem(env, pdus.Count));
            }
            catch(Exception)
            {
                env.History.Add("Error occurred while it was trying to generate smpp pdu from envelope.");
                return SmppProcessingStatus.FailedatParsing;
            }


            foreach (var pdu in pdus)
            {
                // Each part gets its own transaction, tagged with env.MessageId, which is the same
                // key used in AddEnvelope.
                TrsManager.CreateSubmitTransaction(pdu, env.MessageId);
            }

            return SmppProcessingStatus.Accepted;
        }

        /// <summary>
        /// Returns the decoded collection, or null when the setting is blank, shorter than 10
        /// characters, or fails to decode. The last two cases log a warning, so the PDUs are then
        /// built without extra optional parameters.
        /// </summary>
        private OptionalParamCollection ParseGivenOptionalParamFromConfig()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(Config.OptionalParameter))
                {
                    if (Config.OptionalParameter.Length >= 10)
                    {
                        int index = 0;
                        // The hex setting is converted to bytes and decoded from offset 0.
                        var collection = OptionalParamCollection.Decode(Config.OptionalParameter.GetBytesFromHexStringFast(), ref index);

                        return collection;
                    }
                    else
                        ILogEx.LogWithCode(Logger, LogCodes.WarnOptionalParamIgnoredFromConfig);
                }
            }
            catch(Exception)
            {
                ILogEx.LogWithCode(Logger, LogCodes.WarnOptionalParamIgnoredFromConfig);
            }

            return null;
        }

        #region Opeations
        /// <summary>
        /// The session is already bound, so binding again has no effect.
        /// </summary>
        public override void Bind()
        {
             //do nothing
        }

        public override void UnBind()
        {
            // With SendUnbind set, the session closes only after the unbind transaction completes.
            // Otherwise it closes immediately without telling the remote side.
            if(Config.SendUnbind)
            {
                TrsManager.CreateUnBindTransaction(new Unbind());
            }
            else
            {
                 CloseSession(true);
            }
        }
        
        public override void DebugSendPdu(SmppPdu pdu)
        {
            TrsManager.DebugSendPdu(pdu);
        }
        #endregion

        protected override void ChangeState(StateClientSmppSessionBase newState)
        {
            keepAliveT.Stop();
            // Removing a freshly created delegate works because delegate equality compares the
            // target and the method.
            keepAliveT.Elapsed -= new ElapsedEventHandler(keepAliveT_Elapsed);


            TrsManager.KeepAliveTransactionCompleted -= TrsManager_KeepAliveTransactionCompleted;
            TrsManager.UnbindTransactionCompleted -= TrsManager_UnbindTransactionCompleted;
            TrsManager.SubmitTransactionCompleted -= TrsManager_SubmitTransactionCompleted;
            TrsManager.EnvelopeReceived -= TrsManager_EnvelopeReceived;
            TrsManager.ConnectionClosedByRemote -= TrsManager_ConnectionClosedByRemote;
            // CurrentState is replaced last, after this instance has stopped listening.
            Client.CurrentState = newState;
        }
    }
}
