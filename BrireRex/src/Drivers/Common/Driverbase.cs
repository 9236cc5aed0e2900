using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP;
using VeltaBex;
using PridaRa.Config;
using BrireRex.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using VeltaBex.NotificationManager;
using VeltaBex.Message.SMS;
using PridaRa;
using VeltaBex.Message;
using VeltaBex.MessageQueue;
using DeliveryStatus = VeltaBex.Message.DeliveryStatus;

namespace BrireRex.Drivers.Common
{
    /// <summary>
    /// Represents a driver provides SMS Service
    /// It facilitate sending and receiving message. 
    /// </summary>
    public abstract class Driverbase : MessageSenderQueueHandler, IDriver
    {
        /// <summary>
        /// This event is raised when an incoming message is received.  
        /// </summary>
        public event EventHandler<EnvelopeEventArgs> InComingEnvelopeReceived;   
        /// <summary>
        /// This event is raised when the driver need to save configuration change. 
        /// </summary>
        public event EventHandler<GenericEventArgs<ConfigDriverBase>> SaveConfigurationRequired;
        /// <summary>
        /// This event is raised when availability of driver is changed. 
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> DriverAvailabilityChanged;

        /// <summary>
        /// Shared across all drivers, so delivery updates reach every subscribed driver.
        /// </summary>
        internal IDeliveryReportRegistry OutEnvelopeRegistry;
        internal ILog logger;
        protected ConfigDriverBase Config;
        private IMessageQueueManager pbxMessageManager;
        private INotificationManager notificationManager;
        private object locker = new object();
        private string driverTypeName;

        #region IExtensionBase members
        /// <summary>
        /// Name of the driver. 
        /// </summary>
        public string DriverName { get; set; }
        /// <summary>
        /// Id of the driver. 
        /// </summary>
        public string DriverId { get; set; }
        /// <summary>
        /// Id of the outside line that the driver connects to. 
        /// </summary>
        public string LineId { get; set; }
        /// <summary>
        /// Number of elements in process 
        /// </summary>
        public int ProcessQueueCount
        {
            // Always zero; this class keeps no processing queue count of its own.
            get { return 0; }
        }
        #endregion

        #region IDriver memebers
        /// <summary>
        /// Log4net logger of driver, derived class should use this object to log a message.
        /// </summary>
        public log4net.ILog Logger
        {
            get
            {
                return this.logger;
            }
        }
        /// <summary>
        /// A string represents the connection state.
        /// </summary>
        public string State
        {
            get { return CurrentState.GetStateString (); }
        }
        /// <summary>
        /// The message type that the driver supports. 
        /// </summary>
        public override string Type
        {
            get { return this.driverTypeName; }
        }
        /// <summary>
        /// The notificaion manager. 
        /// </summary>
        internal INotificationManager NotificationManager
        {
            get { return this.notificationManager; }
        }
        #endregion

        #region Diver basic methods
        /// <summary>
        /// Current state of the driver.  
        /// </summary>
        internal DriverStateBase CurrentState { get; set; }

        /// <summary>
        /// Constructor of driverbase. 
        /// </summary>
        /// <param name="config"></param>
        /// <param name="driverTypeName"></param>
        protected Driverbase (ConfigDriverBase config, string driverTypeName): base (config.ID)
        {
            this.Config = config;
            this.DriverName = config.ID;
            // A missing config ID gives a new random GUID on each construction, so the id and
            // logger name do not persist across restarts.
            this.DriverId = string.IsNullOrEmpty (config.ID) ? Guid.NewGuid ().ToString () : config.ID;
            this.driverTypeName = driverTypeName;

            // The logger name is "OutsideLine.<connection kind>.<DriverId>"; any type name
            // containing "Smpp" maps to SmppConnection, every other type to GsmModemConnection.
            this.logger = LogManager.GetLogger (string.Format ("{0}.{1}.{2}", "OutsideLine", driverTypeName.Contains ("Smpp") ? "SmppConnection" : "GsmModemConnection", this.DriverId));
            this.OutEnvelopeRegistry = ServiceLocator.GetService<IDeliveryReportRegistry> ();
            this.pbxMessageManager = ServiceLocator.GetService<IMessageQueueManager> ();
            this.notificationManager = ServiceLocator.GetService<INotificationManager> ();

            // Must be undone in Dispose; otherwise the shared registry keeps this driver alive and
            // keeps raising its report events.
            this.OutEnvelopeRegistry.EnvelopeUpdated +=  OutEnvelopeRegistry_UpdateDeliveryStatus;
        }

        /// <summary>
        /// Set configuration of the driver. 
        /// </summary>
        /// <param name="newconfig">new configuration.</param>
        public abstract void SetConfig ( ConfigDriverBase newconfig);

        /// <summary>
        /// Invoke a test method of the driver.
        /// </summary>
        /// <param name="parameters">parameters of the function.</param>
        public void InvokCurrentTestMethod (params object[] parameters)
        {
            this.CurrentState.TestMethod (parameters);
        }
        /// <summary>
        /// Send a out message to device, for debug purpose.
        /// </summary>
        /// <param name="hexstring"></param>
        public virtual void DebugSendPdu (string hexstring) {
            //no nothing.
        }

        /// <summary>
        /// Mark the driver as Uninstalled
        /// </summary>
        public void MarkAsUninstalled ()
        {
            ILogEx.LogWithCode (logger, LogCodes.InfoDriverUninstalled);
        }

        /// <summary>
        /// Release all resource that this driver holds.
        /// </summary>
        public void Dispose ()
        {
            // Errors are swallowed so that disposing never throws, even when CurrentState has not
            // been set.
            try {
                this.CurrentState.DisableReconnect ();
                this.OutEnvelopeRegistry.EnvelopeUpdated -= OutEnvelopeRegistry_UpdateDeliveryStatus;
            } catch (Exception) {}
        }
        #endregion

        #region IOutsideLine members
        /// <summary>
        /// Sends out a message. 
        /// </summary>
        /// <param name="message">message to send</param>
        public override void SendOutMessage (Ozeki.VoIP.Message message)
        {
            // Outgoing messages go through the same path as OnMessageReceived, which turns them
            // into envelopes.
            this.OnMessageReceived (message);
        }
        /// <summary>
        /// Connects to SIM card.
        /// </summary>
        public void Connect ()
        {
            CurrentState.Connect ();
        }
        /// <summary>
        /// Disconnects from SIM card.
        /// </summary>
        public void Disconnect ()
        {
            CurrentState.Disconnect ();
        }
        /// <summary>
        /// Checks whether connection to sim card is still alive or not.
        /// </summary>
        /// <returns>true if connection is still alive, otherwise false.</returns>
        public override bool IsConnected ()
        {
            return this.IsOnline ();
        }
        /// <summary>
        /// Process a out message to the physical level. 
        /// </summary>
        /// <param name="message">The message to processed. </param>
        public override void OnMessageReceived (Ozeki.VoIP.Message message)
        {
            try {
                Envelope env = null;
                // SMS, Email and Message types become plain text envelopes; any other type must
                // carry a HeaderEnvelope, or it is logged and dropped.
                switch (message.MessageType) {
                    case "SMS":
                    case "Email":
                    case "Message":
                        env = new EnvelopeSMSText(message.ID, this.GetSmsSenderId(message.Sender), message.Recipient, message.Content);
                        env.ExtensionCreatedby = message.Source.ExtensionID;
                        break;
                    case "Report": // for debug 
                        return;
                    default:
                        // this maybe an proper message, so let's give it a look. 
                        var headerEnvelope = message.Headers.FirstOrDefault (ex => ex is HeaderEnvelope) as HeaderEnvelope;
                        if (headerEnvelope != null)
                            env = headerEnvelope.Env;
                        else {
                            ILogEx.LogWithCode (this.Logger, LogCodes.ErrorCommonNotSupportedMessage);
                            return;
                        }
                        break;
                }
                // env can be null only when a HeaderEnvelope carried a null Env; that reaches
                // env.History below, throws, and is caught by the outer handler.
                if (!this.IsValidOutGoingEnvelope (env)) {
                    env.History.Add ("A required field missing to send sms.");
                    this.OnUpdateEnvelopeStatusRequired (env.MessageId, message.Source.ExtensionID,
                        SmsProcessingStatus.DriverSendingFailed);
                    return;
                }
                // Only Rejected is handled here; Sent and other outcomes are reported later
                // through OnUpdateEnvelopeStatusRequired.
                var msgPacket = this.SubmitMessage (new MessagePacket (env, message.Source.ExtensionID));
                switch (msgPacket.Status) {
                    case SmsProcessingStatus.Rejected:
                        this.OnMessageNotSent (new MessageEventArgs (
                            new SubmitMessage (msgPacket.Envelope.MessageId, this, msgPacket.Envelope.MessageId,
                                msgPacket.Envelope.ExtensionCreatedby),
                            DeliveryStatus.NotSent,
                            msgPacket.Envelope.MessageId));
                        ILogEx.LogWithCode (this.Logger, LogCodes.InfoDriverEnvelopeNotSent,
                             msgPacket.Envelope.GetLastHistoryEntry ());
                        break;
                    case SmsProcessingStatus.DriverSentSuccessfully:
                        // we do not do anything here, status update will come later with   this.OnUpdateEnvelopeStatusRequired
                        break;
                }
            } catch (Exception) {
                ILogEx.LogWithCode (logger, LogCodes.ErrorDriverErrorOutEnvProcessing, this.DriverName);

            }
        }

        /// <summary>
        /// Submits a message (used for debugging purposes). 
        /// </summary>
        /// <param name="msgpacket">msgpacket to send</param>
        /// <returns></returns>
        public MessagePacket SubmitMessage (MessagePacket msgpacket)
        {
            // Only the Rejected check is under the lock; SubmitMsg runs outside it, so calls to
            // the state object can overlap.
            lock (this.locker) {
                if (msgpacket.Status == SmsProcessingStatus.Rejected) {
                    ILogEx.LogWithCode (this.Logger, LogCodes.InfoLicenseExpired);
                    return msgpacket; // this instead will be sendt back with a proper status. 
                }
            }
            return this.CurrentState.SubmitMsg (msgpacket);
        }
        /// <summary>
        /// Gets phone number of the sim card.
        /// </summary>
        /// <returns>an enumerator of the phone number.</returns>
        public IEnumerable<string> GetPhoneNumbers ()
        {
            // Returns null, not an empty sequence; callers must check for null.
            return null;
        }
        /// <summary>
        /// Gets configuration of driver.
        /// </summary>
        /// <returns>configuration of the driver.</returns>
        public ConfigDriverBase GetConfig ()
        {
            return this.Config;
        }

        /// <summary>
        /// Checks whether connection to sim card alive or not.
        /// </summary>
        /// <returns>true if connection is still alive otherwise false.</returns>
        public bool IsOnline ()
        {
            return CurrentState.IsOnline ();
        }
        #endregion
     
        #region Events trigger helpers

        internal void RaiseDriverAvailabilityChanged (bool isPoweron)
        {
            var handler = this.DriverAvailabilityChanged;
            if (handler != null) {
                handler (this, new GenericEventArgs<bool> (isPoweron));
            }
        }
        internal void OnUpdateEnvelopeStatusRequired (string messageId, string owner,
            SmsProcessingStatus status)
        {
            // DriverSentWaitForDelivery is reported as sent, the same as DriverSentSuccessfully; every other status raises no event.
            switch (status) {
                case SmsProcessingStatus.DriverSendingFailed: {
                    this.OnMessageNotSent (new MessageEventArgs (new SubmitMessage (messageId, this, messageId, owner),
                        DeliveryStatus.NotSent, 
                        messageId));
                    ILogEx.LogWithCode (this.Logger, LogCodes.InfoDriverEnvelopeNotSent, messageId);
                }
                    break;
                case SmsProcessingStatus.DriverSentWaitForDelivery:  
                case SmsProcessingStatus.DriverSentSuccessfully: {
                    this.OnMessageSent (new MessageEventArgs (new SubmitMessage (messageId, this, messageId, owner, true),
                        DeliveryStatus.Sent, 
                        messageId));
                    ILogEx.LogWithCode (this.logger, LogCodes.InfoDriverEnvelopeSent, messageId);
                }
                    break;
                default:
                    return;
            }
        }
        internal void RaiseSaveConfigurationRequired ()
        {
            var handler = this.SaveConfigurationRequired;
            if (handler != null) {
                handler (this, new GenericEventArgs<ConfigDriverBase> (this.Config));
            }
        }
        /// <summary>
        /// Delivery reports are only matched against the registry and never enqueued, but
        /// InComingEnvelopeReceived is still raised for them.
        /// </summary>
        internal void RaiseSmsMessageReceived (Envelope env)
        {
            var envReport = env as EnvelopeDeliveryReport;
            if (envReport != null) {
                var deliveryReport = envReport;
                this.OutEnvelopeRegistry.MatchReceivedDeliveryReport (deliveryReport);
            } else {
                var message = new SmsMessage (this, env);
                var result = this.EnqueueIncomingMessage (message);
                // A rejected incoming message skips both the log entry and the received event.
                if (result.Status == ResultStatus.Rejected) {
                    // we don not going to the received event
                    // we have our reason in the history
                    return;
                }
                ILogEx.LogWithCode (this.Logger, LogCodes.InfoDriverEnvelopeReceived, this.DriverName, env);
             }
            var handler = this.InComingEnvelopeReceived;
            if (handler != null) {
                handler (this, new EnvelopeEventArgs (env));
            }
        }
        #endregion

        #region private members
        /// <summary>
        /// By default the configured phone number is used, and the message sender is ignored;
        /// derived drivers may override this.
        /// </summary>
        protected virtual string GetSmsSenderId (string messageSenderId)
        {
            return this.Config.PhoneNumber;
        }
        private void OutEnvelopeRegistry_UpdateDeliveryStatus (object sender, DeliveryUpdateEventArgs e)
        {
            // Every state other than Delivered, such as Undelivered or TimedOut, is reported as
            // undelivered.
            switch (e.State) {
                case Envelope.States.Delivered:
                    this.OnMessageDelivered (new MessageEventArgs(new ReportMessage (e.MessageId, this, e.MessageId, true, e.Owner),
                         DeliveryStatus.Delivered, 
                        e.MessageId));
                    break;
                 default:
                    this.OnMessageUndelivered (new MessageEventArgs (new ReportMessage (e.MessageId, this, e.MessageId, false, e.Owner),
                        DeliveryStatus.Undelivered, 
                        e.MessageId));
                    break;
            }
        }
        /// <summary>
        /// A null envelope fails without a log entry; a missing recipient or missing text is logged
        /// first.
        /// </summary>
        private bool IsValidOutGoingEnvelope (Envelope env)
        {
            if (env == null)
                return false;
            if (string.IsNullOrEmpty (env.Recipient)) {
                ILogEx.LogWithCode (logger, LogCodes.InfoDriverEnvSendingMissedRecipient);
                return false;
            }
            if (string.IsNullOrEmpty (env.MessageData)) {
                ILogEx.LogWithCode (logger, LogCodes.InfoDriverEnvSendingMissedMsgData);
                return false;
            }
            return true;

        }
        #endregion
    }
}
