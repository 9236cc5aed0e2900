/*
 * Implements the SMPP driver's connection life cycle as three states: not connected, connecting
 * and connected. Each state replaces the current one through Driver.CurrentState. Each state
 * subscribes to the shared SMPP session's events in its constructor and unsubscribes in
 * ChangeState, so only the current state reacts to them. Connect from not connected switches to
 * connecting and starts Bind on a background task. The bind result leads to connected or back to
 * not connected, and a closed session does the same from either live state. While not connected
 * and enabled, the base reconnect timer calls Connect again.
 */
using System;
using System.Threading.Tasks;
using PridaRa.Config;
using BrireRex.Drivers.Common;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Session;
using GarmeNia;
using GarmeNia.Util;

namespace BrireRex.Drivers.SMPPDriver.States
{
    /// <summary>
    /// Caches the config and session from the driver at construction and reports offline unless a
    /// state overrides IsOnline.
    /// </summary>
    internal abstract class StateBaseSmppdriver : DriverStateBase
    {
        protected ConfigSmppDriver CurrentConfig;
        protected SmppClient SmppClientsession;

        protected DriverSmpp Driver { get; private set; }
        public StateBaseSmppdriver(DriverSmpp driver)
            : base(driver)
        {
            Driver = driver;
            // The cast throws InvalidCastException if the driver's config is not a
            // ConfigSmppDriver.
            CurrentConfig = (ConfigSmppDriver)driver.GetConfig();
            SmppClientsession = driver.smppClientSession;
        }
        public override void ModifyConfiguration(ConfigDriverBase configDriverBase)
        {
            // CurrentConfig is replaced before ConfigReconnection runs because the not-connected
            // override reads CurrentConfig.Enabled rather than its argument.
            this.CurrentConfig = (ConfigSmppDriver)configDriverBase;
            ConfigReconnection(this.CurrentConfig.Enabled);
        }


        internal override bool IsOnline()
        {
            return false;
        }
    }

    /// <summary>
    /// Entered only after a successful bind. It is the one state where IsOnline is true and
    /// messages are handed to the session.
    /// </summary>
    internal class StateConnected : StateBaseSmppdriver
    {
        public StateConnected(DriverSmpp driver)
            : base(driver)
        {
            Logger.LogWithCode(LogCodes.DebugDriverChangeState, "SMPP", "StateConnected");
            driver.RaiseDriverAvailabilityChanged(true);
            this.stateString = StateConnected;

            SmppClientsession.SmppSessionClosed += new EventHandler(SmppClientsession_SmppSessionClosed);
            SmppClientsession.UpddateSendingEnvelopeStatus += new EventHandler<SmsProtocols.Smpp.Session.EventArgumemts.SmppEnvelopeStatusEventArgs>(SmppClientsession_UpddateSendingEnvelopeStatus);
            SmppClientsession.EnvelopeReceived += SmppClientsession_EnvelopeReceived;

            // The notification manager is optional. It is told the line is up here and told it is
            // down only in ChangeState.
            if (Driver.NotificationManager != null)
                Driver.NotificationManager.OutsideLineStateChanged(true, Driver.DriverName);
        }

        internal override void Connect()
        {
            Logger.LogWithCode(LogCodes.WarnSmppAlreadyConnected);
        }

        internal override void Disconnect()
        {
            this.SmppClientsession.Unbind();
        }

        internal override MessagePacket SubmitMsg(MessagePacket e)
        {
            Logger.LogWithCode(LogCodes.InfoDriverEnvelopeSending, e.Envelope.ToString(), Driver.DriverName);

            // The immediate answer only says whether the session took the envelope. The later Sent
            // or FailedInTransaction outcome arrives through the UpddateSendingEnvelopeStatus
            // handler.
            var sendingStatus = SmppClientsession.SubmitMessage(e.Envelope);
            switch (sendingStatus)
            {
                case SmppProcessingStatus.FailedatParsing:
                    Logger.LogWithCode(LogCodes.InfoDriverEnvelopeNotSent, Driver.DriverName + " cannot encoding envelope.");
                    e.Status = VeltaBex.Message.SMS.SmsProcessingStatus.DriverNotAccepted;
                    break;
                case SmppProcessingStatus.NotAccepted:
                    e.Status = VeltaBex.Message.SMS.SmsProcessingStatus.DriverNotAccepted;
                    break;
                case SmppProcessingStatus.Accepted:
                    e.Status = VeltaBex.Message.SMS.SmsProcessingStatus.DriverAccepted;
                    break;
                // Any other status leaves e.Status as the caller set it. The same packet instance
                // is returned, whereas the base version builds a new one.
                default: break;
            }

            return e;
        }


        internal override bool IsOnline()
        {
            return true;
        }

        /// <summary>
        /// Handlers are detached before CurrentState is replaced, so later session events do not
        /// reach this retired state. The down notification goes out only when the next state is
        /// StateNoConnection.
        /// </summary>
        protected override void ChangeState(DriverStateBase newState)
        {
            SmppClientsession.UpddateSendingEnvelopeStatus -= SmppClientsession_UpddateSendingEnvelopeStatus;
            SmppClientsession.EnvelopeReceived -= SmppClientsession_EnvelopeReceived;
            SmppClientsession.SmppSessionClosed -= SmppClientsession_SmppSessionClosed;
            Driver.CurrentState = newState as StateBaseSmppdriver;

            if (Driver.NotificationManager != null && newState is StateNoConnection)
                Driver.NotificationManager.OutsideLineStateChanged(false, Driver.DriverName);
        }


        void SmppClientsession_EnvelopeReceived(object sender, PridaRa.EnvelopeEventArgs e)
        {
            // An incoming envelope with a blank or whitespace recipient is addressed to this
            // driver's configured phone number before it is raised.
            if (string.IsNullOrWhiteSpace(e.Envelope.Recipient)) e.Envelope.Recipient = Driver.GetConfig().PhoneNumber;

            Driver.RaiseSmsMessageReceived(e.Envelope);
        }
        void SmppClientsession_UpddateSendingEnvelopeStatus(object sender, SmsProtocols.Smpp.Session.EventArgumemts.SmppEnvelopeStatusEventArgs e)
        {
            // Any status other than Sent is reported as DriverSendingFailed.
            VeltaBex.Message.SMS.SmsProcessingStatus status = VeltaBex.Message.SMS.SmsProcessingStatus.DriverSendingFailed;
            switch (e.Status)
            {
                case SmppProcessingStatus.Sent:
                    // For example, with DeliveryReportRequired true a Sent report becomes
                    // DriverSentWaitForDelivery; with it false it becomes DriverSentSuccessfully.
                    status = CurrentConfig.DeliveryReportRequired ? VeltaBex.Message.SMS.SmsProcessingStatus.DriverSentWaitForDelivery : VeltaBex.Message.SMS.SmsProcessingStatus.DriverSentSuccessfully;
                    break;
                case SmppProcessingStatus.FailedInTransaction:
                    status = VeltaBex.Message.SMS.SmsProcessingStatus.DriverSendingFailed;
                    break;
                default: break;
            }

            Driver.OnUpdateEnvelopeStatusRequired(e.MessageId, e.Owner, status);
        }
        void SmppClientsession_SmppSessionClosed(object sender, EventArgs e)
        {
            ChangeState(new StateNoConnection(Driver));
        }
    }

    /// <summary>
    /// Waits for the bind started by ConnectToSmsC. Connect and Disconnect here only log, so a bind
    /// in progress still runs to its result and that result picks the next state.
    /// </summary>
    internal class StateConnecting : StateBaseSmppdriver
    {
        public StateConnecting(DriverSmpp driver)
            : base(driver)
        {
            this.stateString = StateConnecting;

            SmppClientsession.SmppSessionOpenCompleted += new EventHandler<GenericEventArgs<bool>>(SmppClientsession_SmppSessionOpenCompleted);
            SmppClientsession.SmppSessionClosed += new EventHandler(SmppClientsession_SmppSessionClosed);
        }

        internal override void Connect()
        {
            Logger.LogWithCode(LogCodes.WarnSmppAlreadyConnecting);
        }

        internal override void Disconnect()
        {
            Logger.LogWithCode(LogCodes.InfoSmppCancelingConnetcing);
        }

        internal void ConnectToSmsC()
        {
            this.SmppClientsession.Bind();
        }

        void SmppClientsession_SmppSessionClosed(object sender, EventArgs e)
        {
            ChangeState(new StateNoConnection(Driver));
        }
        void SmppClientsession_SmppSessionOpenCompleted(object sender, GenericEventArgs<bool> e)
        {
            if (e.Item)
            {//Sikerrel zárult a bind kérelem
                ChangeState(new StateConnected(Driver));
            }
            else
            {//Sikertelen a kapcsolodás és a kérelem. Man nincs kapcsolat.
                ChangeState(new StateNoConnection(Driver));
            }
        }

        /// <summary>
        /// No notification is sent here. When leaving for not connected, the new state's
        /// constructor has already raised availability false, because it is built before this call.
        /// </summary>
        protected override void ChangeState(DriverStateBase newState)
        {
            SmppClientsession.SmppSessionOpenCompleted -= SmppClientsession_SmppSessionOpenCompleted;
            SmppClientsession.SmppSessionClosed -= SmppClientsession_SmppSessionClosed;
            Driver.CurrentState = newState as StateBaseSmppdriver;
        }
    }

    /// <summary>
    /// On entry it raises availability false and, when the config is enabled, arms the 15 s
    /// reconnect timer whose event calls Connect.
    /// </summary>
    internal class StateNoConnection : StateBaseSmppdriver
    {
        public StateNoConnection(DriverSmpp driver)
            : base(driver)
        {
            this.stateString = StateNotConnected;

            driver.RaiseDriverAvailabilityChanged(false);
            ConfigReconnection(CurrentConfig.Enabled);
        }
        void StateNoConnection_ReconnectionRequired(object sender, EventArgs e)
        {
            this.Connect();
        }

        protected override void ConfigReconnection(bool enable)
        {
            // The decision comes from CurrentConfig.Enabled, which ModifyConfiguration updates
            // first. The remove-then-add pair keeps a single subscription across repeated calls.
            if (CurrentConfig.Enabled)
            {
                this.ReconnectionRequired -= StateNoConnection_ReconnectionRequired;
                this.ReconnectionRequired += StateNoConnection_ReconnectionRequired;
                this.EnableReconnect();
            }
            else
            {
                this.ReconnectionRequired -= StateNoConnection_ReconnectionRequired;
                this.DisableReconnect();
            }
        }

        internal override void Connect()
        {
            // Without a server address nothing is attempted and the state stays not connected.
            if (string.IsNullOrEmpty(CurrentConfig.SmppServerAddress))
            {
                Logger.LogWithCode(BrireRex.Log.LogCodes.WarnDriverConfigSomeParameterRequired);
                return;
            }

            StateConnecting connectingState = new StateConnecting(Driver);
            // The state is switched before Bind starts so the connecting state's handlers are
            // attached before any bind result arrives. Bind runs on a Task, so Connect returns at
            // once, even when the timer thread calls it.
            this.ChangeState(connectingState);
            Task.Factory.StartNew(() => connectingState.ConnectToSmsC());
        }

        internal override void Disconnect()
        {
            Logger.LogWithCode(LogCodes.InfoSmppNoconnectionDisconnect);
        }

        protected override void ChangeState(DriverStateBase newState)
        {
            // An armed timer can only exist here with an enabled config, since ConfigReconnection
            // disables it otherwise. Stopping it keeps a later tick from calling Connect on this
            // retired state.
            if (CurrentConfig.Enabled)
            {
                this.ReconnectionRequired -= StateNoConnection_ReconnectionRequired;
                this.DisableReconnect();
            }

            Driver.CurrentState = newState as StateBaseSmppdriver;
        }
    }
}
