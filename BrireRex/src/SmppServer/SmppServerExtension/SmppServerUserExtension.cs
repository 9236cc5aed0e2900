/*
 * Represents one SMPP account as a message queue handler that moves messages between the internal
 * queue and the ESME bound under that account. Its behaviour is delegated to CurrentState:
 * StateNoConnection rejects deliveries, while StateConnected forwards them to the bound
 * SmppServerClient. InitializeServerClient moves the account online only for transceiver-bound
 * clients. Outgoing queue messages are turned into envelopes by message type, validated, handed to
 * the current state, and the resulting status is mapped to sent or not-sent events on the base
 * handler. Changing the ID, Enabled flag or password in Config drops the current client.
 */
using System;
using System.Linq;
using log4net;
using VeltaBex;
using VeltaBex.MessageQueue;
using VeltaBex.NotificationManager;
using GarmeNia;
using GarmeNia.ServiceLocator;
using PridaRa.Config;
using BrireRex.Log;
using BrireRex.SmppServer.SmppServerExtension.States;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Session.ServerSession.States;
using VeltaBex.Message;
using VeltaBex.Message.SMS;
using Ozeki.VoIP;

namespace BrireRex.SmppServer.SmppServerExtension
{
    internal class SmppServerUserExtension : MessageSourceQueueHandler
    {
        /// <summary>
        /// Notify when state changed. (or disconnected without StateChanged fired)
        /// <remarks>Notification is just for monitoring</remarks>
        /// </summary>
        public event EventHandler Disconnected;
        public INotificationManager NotificationManager { get; private set; }

        internal ILog logger;

        private ConfigSmppServerExtension config;

        public SmppServerClient ServerClient { get; private set; }

        private IMessageQueueManager pbxMessageManager;

        public override string Type { get { return "SMPP extension"; } }
        /// <summary>
        /// Replaced by the state objects themselves through their ChangeState methods; the account
        /// starts in StateNoConnection.
        /// </summary>
        public SmppServerUserBaseStates CurrentState { get; set; }
        /// <summary>
        /// Hides the base Logger and returns this account's own logger, named LoggerNamePrefix plus
        /// the config ID.
        /// </summary>
        public new ILog Logger
        {
            get { return logger; }
        }

        public const string LoggerNamePrefix = "Extension.Smppserver.";
        public ConfigSmppServerExtension Config
        {
            get { return config; }
            set
            {
                // The check compares against the old config, so it has to run before the new value
                // is stored; in both branches the new config is stored before any drop.
                if (ISClientDropRequired(value))
                {
                    config = value;
                    ILogEx.LogWithCode(logger, LogCodesServer.InfoConfigChanged);
                    DropClient();
                }
                else
                {
                    config = value;
                }
            }
        }

        /// <summary>
        /// A null config throws while base(config.ID) is evaluated, before the body runs.
        /// </summary>
        public SmppServerUserExtension(ConfigSmppServerExtension config) : base(config.ID)
        {
            locker = new object();
            this.logger = LogManager.GetLogger(LoggerNamePrefix + config.ID);
            this.config = config;
            CurrentState = new StateNoConnection(this);
            pbxMessageManager = ServiceLocator.GetService<IMessageQueueManager>();
            NotificationManager = ServiceLocator.GetService<INotificationManager>();
        }

        /// <summary>
        /// ServerClient is set before the state change because the StateConnected constructor
        /// subscribes to this client's events and would fail on null. A client in any bound state
        /// other than StateBoundTRx returns false and leaves the account offline.
        /// </summary>
        public bool InitializeServerClient(SmppServerClient client)
        {
            if (client.CurrentState is StateBoundTRx)
            {
                ServerClient = client;
                // In StateNoConnection this creates StateConnected; in StateConnected it is the
                // base no-op, so a second call keeps the current state.
                CurrentState.ChangeStateToOnline();
                return true;
            }
            return false;
        }

        public bool IsOnline()
        {
            return CurrentState is StateConnected;
        }

        private object locker;

        /// <summary>
        /// Converts a queue message into an envelope, depending on its type, and hands the envelope
        /// to the current state for delivery to the ESME.
        /// </summary>
        public override void OnMessageReceived(Message message)
        {
            try
            {
                Envelope env = null;
                switch (message.MessageType)
                {
                    case "SMS":
                        // SMS messages already carry an envelope; it is stamped with the queue
                        // message ID so later status updates can be matched to it.
                        var smsmsg = (SmsMessage)message;
                        env = smsmsg.SmsEnvelope;
                        env.MessageId = message.ID;
                        break;
                    case "Email":
                    case "Message":
                        env = new EnvelopeSMSText(message.ID, message.Source.ExtensionID, message.Recipient, message.Content);
                        env.ExtensionCreatedby = message.Source.ExtensionID;
                        break;
                    // Reports do not become outgoing messages; they go out as SMPP delivery
                    // reports.
                    case "Report":
                        HandleDeliveryReport(message);
                        return;
                    default:
                        // Any other message type is delivered only if it carries a HeaderEnvelope
                        // header; otherwise it is logged as unsupported and dropped.
                        var res = message.Headers.FirstOrDefault(ex => ex is HeaderEnvelope) as HeaderEnvelope;
                        if (res != null)
                        {
                            env = res.Env;
                        }
                        else
                        {
                            ILogEx.LogWithCode(Logger, LogCodes.ErrorCommonNotSupportedMessage);
                            return;
                        }
                        break;
                }

                // A client bound as Transmitter cannot receive messages, so the message is dropped
                // after logging, with no status event.
                if (ServerClient != null && ServerClient.CurrentBindeMode == SmppBindMode.Transmitter)
                {
                    ILogEx.LogWithCode(logger, LogCodesServer.InfoCannotDeliverSMSClientTransmitterMode);
                    return;
                }
                

                if (!IsValidOutGoingEnvelope(env))
                {
                    // Validation failures are recorded in the envelope history and reported as
                    // DriverSendingFailed, which raises MessageNotSent.
                    env.History.Add("A required field missing to send sms.");
                    OnUpdateDeliveringEnvelopeStatus(
                        env.MessageId,
                        env.ExtensionCreatedby, 
                        SmsProcessingStatus.DriverSendingFailed);
                    return;
                }

                // Delivery yields DriverAccepted or Rejected, and neither has a case in
                // OnUpdateDeliveringEnvelopeStatus. The final sent or failed outcome arrives later
                // through StateConnected's EnvelopeDeliverProcessingChanged handler.
                var msgpacket = DeliverMessage(new MessagePacket(env, message.Source.ExtensionID));
                OnUpdateDeliveringEnvelopeStatus(msgpacket.Envelope.MessageId,msgpacket.Envelope.ExtensionCreatedby, msgpacket.Status);
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the account ID and not rethrown, so the queue sees
                // the call as completed.
                ILogEx.LogWithCode(logger, LogCodes.ErrorDriverErrorOutEnvProcessing, Config.ID);
            }
        }

        public override bool IsConnected()
        {
            return this.CurrentState is StateConnected;
        }

        public MessagePacket DeliverMessage(MessagePacket msgPacket)
        {
            return CurrentState.DeliverMsg(msgPacket);
        }

        /// <summary>
        /// Maps a driver status to base handler events; for example, DriverSentSuccessfully raises
        /// MessageSent with DeliveryStatus.Sent. Statuses without a case are ignored.
        /// </summary>
        internal void OnUpdateDeliveringEnvelopeStatus(string messageId, string owner, SmsProcessingStatus status)
        {
            switch (status)
            {
                case SmsProcessingStatus.DriverSentSuccessfully:
                    {
                        ILogEx.LogWithCode(logger, LogCodesServer.InfoEnvelopeSentToEsme, ExtensionID);
                        base.OnMessageSent(new MessageEventArgs(new SubmitMessage(messageId, this, messageId, owner, true),
                            VeltaBex.Message.DeliveryStatus.Sent, messageId, null));
                        break;
                    }
                case SmsProcessingStatus.DriverSendingFailed:
                    {
                        ILogEx.LogWithCode(Logger, LogCodes.InfoDriverEnvelopeNotSent, messageId);
                        base.OnMessageNotSent(new MessageEventArgs(new SubmitMessage(messageId, this, messageId, owner, false),
                                                                   VeltaBex.Message.DeliveryStatus.NotSent, messageId, null));
                        break;
                    }
                case SmsProcessingStatus.StoredWaitForSending:
                    {
                        ILogEx.LogWithCode(Logger, LogCodesServer.InfoMessageStoredForSending, owner);
                        break;
                    }
            }
        }
        internal void OnDisconnected()
        {
            // The client reference is cleared before Disconnected is raised, so handlers already
            // see the account without a client.
            ServerClient = null;
            var tmp = Disconnected;
            if (tmp == null) return;
            tmp(this, new EventArgs());
        }

        /// <summary>
        /// What dropping does depends on the state: StateConnected goes offline and closes the
        /// connection, while StateNoConnection does nothing.
        /// </summary>
        internal void DropClient()
        {
            CurrentState.DropClient();
            // The reference is cleared here only if the client has already reached StateClosed;
            // otherwise OnDisconnected clears it later.
            if (ServerClient != null && ServerClient.CurrentState is StateClosed)
            {
                ServerClient = null;
            }
        }

        protected override void SendIncomingMessage(Message message)
        {
            OnMessageReceived(message);
        }

        /// <summary>
        /// Returns false when either config is null, for example on the first assignment, so only a
        /// real change of ID, Enabled or password forces a drop.
        /// </summary>
        private bool ISClientDropRequired(ConfigSmppServerExtension newConfig)
        {
            return Config != null && newConfig != null &&
                   (Config.ID != newConfig.ID || Config.Enabled != newConfig.Enabled || Config.Password != newConfig.Password);
        }

        /// <summary>
        /// Handles the delivery report.
        /// Send Delivery report to the esme client
        /// else stores the message to be sent at later time
        /// </summary>
        /// <param name="msg">The message</param>
        private void HandleDeliveryReport(Message msg)
        {
            // Successful submit results need no report to the ESME and are ignored.
            if (msg is SubmitMessage)
            {
                SubmitMessage tmp = msg as SubmitMessage;
                if (tmp.Status) //success report
                {
                    return;
                }
            }
            ReportMessage ozeksireport = msg as ReportMessage;
            if (ozeksireport == null)
            {
                ILogEx.LogWithCode(Logger, LogCodes.ErrorCommonNotSupportedMessage);
                return;
            }
            // The envelope state follows the report: a true status becomes SentSuccessfully and a
            // false one becomes ServiceProviderRejectedSending.
            EnvelopeSMSText env = new EnvelopeSMSText(ozeksireport.ID, ozeksireport.Sender, ozeksireport.Recipient,
                                                      ozeksireport.Content)
                                      {
                                          CurrentState = ozeksireport.Status ? Envelope.States.SentSuccessfully : Envelope.States.ServiceProviderRejectedSending
                                      };
            // The envelope's own ID is added as a reference ID so the generated reports point back
            // to this message.
            env.ReferenceIds.Add(env.MessageId);
            var reports = env.GetDeliveryReports("");
            foreach (var item in reports)
            {
                // Each report goes through the current state; in StateNoConnection this is the
                // base no-op, so the report is discarded.
                CurrentState.SendDeliveryReport(item);
            }
        }

        private bool IsValidOutGoingEnvelope(Envelope env)
        {
            // A null envelope is rejected without logging; a missing recipient or missing message
            // data is logged before rejecting.
            if (env == null) return false;
            if (string.IsNullOrEmpty(env.Recipient))
            {
                ILogEx.LogWithCode(logger, LogCodes.InfoDriverEnvSendingMissedRecipient);
                return false;
            }
            if (string.IsNullOrEmpty(env.MessageData))
            {
                ILogEx.LogWithCode(logger, LogCodes.InfoDriverEnvSendingMissedMsgData);
                return false;
            }
            return true;
        }
    }
}
