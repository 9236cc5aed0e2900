/*
 * Active-session state of an account. Its constructor subscribes to five events of the account's
 * bound client, so Extension.ServerClient must be set before it is created. The handlers turn
 * client submissions into queue messages with SMPP responses, and client delivery results into
 * account status updates. Leaving the state through ChangeState detaches all five handlers before
 * the account's state is replaced.
 */
using System.Linq;
using VeltaBex;
using VeltaBex.Message;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.ServiceLocator;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session;
using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;

namespace BrireRex.SmppServer.SmppServerExtension.States
{
    class StateConnected : SmppServerUserBaseStates
    {
        private object locker;
        private IMessageQueueManager messageQueueManager;
        public StateConnected(SmppServerUserExtension extension)
            : base(extension)
        {
            locker = new object();
            messageQueueManager = ServiceLocator.GetService<IMessageQueueManager>();
            ILogEx.LogWithCode(Logger, LogCodes.DebugDriverChangeState, Extension.ExtensionID, "StateConnected");
            ServerClient.ClientDisconnected += ServerClient_ClientDisconnected;
            ServerClient.SubmittedEnvelopeReceived += ServerClient_SubmittedEnvelopeReceived;
            ServerClient.EnvelopeDeliverProcessingChanged += ServerClient_EnvelopeDeliverProcessingChanged;
            ServerClient.QueryInfoRequired += ServerClient_QueryInfoRequired;
            ServerClient.CancelSmsRequired += ServerClient_CancelSmsRequired;
        }

        void ServerClient_CancelSmsRequired(object sender, CancelEventArgs e)
        {
        }

        void ServerClient_QueryInfoRequired(object sender, QueryInfoEventArgs e)
        {
        }

        void ServerClient_EnvelopeDeliverProcessingChanged(object sender, SmppEnvelopeStatusEventArgs e)
        {
            // Any client status other than Sent, including unlisted ones, is reported as
            // DriverSendingFailed.
            var status = SmsProcessingStatus.DriverSendingFailed;
            // For example, Sent becomes DriverSentSuccessfully, and the account then raises
            // MessageSent.
            switch (e.Status)
            {
                case SmppProcessingStatus.FailedInTransaction:
                    {
                        status = SmsProcessingStatus.DriverSendingFailed;
                        break;
                    }
                case SmppProcessingStatus.Sent:
                    {
                        status = SmsProcessingStatus.DriverSentSuccessfully;
                        break;
                    }
            }
            Extension.OnUpdateDeliveringEnvelopeStatus(e.MessageId, e.Owner, status);
        }

        void ServerClient_SubmittedEnvelopeReceived(object sender, SubmitedEnvelopeEventargs e)
        {
            // The queue message ID is the envelope's first reference ID, or its MessageId when it
            // has no reference IDs.
            var msg = new SmsMessage(e.Envelope.ReferenceIds.FirstOrDefault() ?? e.Envelope.MessageId, Extension, e.Envelope);
            var result = this.messageQueueManager.EnqueueMessage(msg);
            // Every queue result is answered with an SMPP code; for example, Throttled is answered
            // with ESME_RTHROTTLED, and any unlisted result with ESME_RSYSERR.
            switch (result.Status)
            {
                case ResultStatus.Accepted:
                    {
                        ILogEx.LogWithCode(Logger, LogCodesServer.InfoEnvelopeReceived, Extension.ExtensionID, e.Envelope);
                        ServerClient.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_ROK);
                        break;
                    }
                case ResultStatus.MessageQueueFull:
                    {
                        ServerClient.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_RMSGQFUL);
                        break;
                    }
                case ResultStatus.Throttled:
                    {
                        ServerClient.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_RTHROTTLED);
                        break;
                    }
                case ResultStatus.DestinationNotFound:
                    {
                        ServerClient.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_ROUTERR);
                        break;
                    }
                default:
                    {
                        ServerClient.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_RSYSERR);
                        break;
                    }
            }
            // The drop is logged for every non-accepted result, not only for a full queue.
            if (result.Status != ResultStatus.Accepted)
            {
                ILogEx.LogWithCode(Logger, LogCodesServer.InfoMaxQueueSizeReachedEnvDropped, Extension.ExtensionID, result.Status.ToString(), e.Envelope);
            }
        }

        void ServerClient_ClientDisconnected(object sender, System.EventArgs e)
        {
            // The state changes first, while ServerClient is still set, so ChangeState can detach
            // the handlers; OnDisconnected then clears the client and lets the manager remove the
            // account.
            ChangeState(new StateNoConnection(Extension));
            Extension.OnDisconnected();
        }

        internal override void SendDeliveryReport(EnvelopeDeliveryReport report)
        {
            ServerClient.SendDeliveryReport(report);
        }

        internal override MessagePacket DeliverMsg(MessagePacket msgpacket)
        {
            var result = ServerClient.DeliverSmsToClient(msgpacket.Envelope);
            // Only SmppProcessingStatus.Accepted becomes DriverAccepted; every other result is
            // Rejected.
            msgpacket.Status = result == SmppProcessingStatus.Accepted ? SmsProcessingStatus.DriverAccepted : SmsProcessingStatus.Rejected;
            return msgpacket;
        }

       
        protected override void ChangeState(SmppServerUserBaseStates newState)
        {
            // The null check skips unsubscribing when the account has already cleared its client.
            if (ServerClient != null)
            {
                ServerClient.ClientDisconnected -= ServerClient_ClientDisconnected;
                ServerClient.SubmittedEnvelopeReceived -= ServerClient_SubmittedEnvelopeReceived;
                ServerClient.EnvelopeDeliverProcessingChanged -= ServerClient_EnvelopeDeliverProcessingChanged;
                ServerClient.QueryInfoRequired -= ServerClient_QueryInfoRequired;
                ServerClient.CancelSmsRequired -= ServerClient_CancelSmsRequired;
            }
            Extension.CurrentState = newState;
            // Only a switch to StateNoConnection is announced, as an offline notification.
            if (Extension.NotificationManager != null && newState is StateNoConnection)
            {
                Extension.NotificationManager.ExtensionStateChanged(false, Extension.ExtensionID);
            }
        }

        internal override void DropClient()
        {
            // The handlers are detached before the close, so a ClientDisconnected raised by the
            // close no longer reaches this state.
            ChangeState(new StateNoConnection(Extension));
            ServerClient.CloseConnection();
        }
    }
}
