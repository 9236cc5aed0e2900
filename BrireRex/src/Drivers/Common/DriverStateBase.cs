/*
 * Base for a driver's connection states. Each state answers whether the driver is online, decides
 * what Connect, Disconnect and SubmitMsg do, and hands over to the next state through ChangeState.
 * It also owns an optional one-shot reconnect timer. A subclass arms it with EnableReconnect, and
 * fifteen seconds later the timer raises ReconnectionRequired on a timer thread. DisableReconnect
 * tears the timer down under the same lock, so a later EnableReconnect starts a fresh countdown.
 */
using System;
using System.Timers;
using log4net;
using PridaRa.Config;
using BrireRex.Drivers.GsmModem;

namespace BrireRex.Drivers.Common
{
    internal abstract class DriverStateBase
    {
        internal const string StateConnected = "Connected";
        internal const string StateConnecting = "Connecting";
        internal const string StateNotConnected = "Not Connected";

        /// <summary>
        /// Set by the SMPP states' constructors to one of the three state constants above and
        /// returned unchanged by GetStateString.
        /// </summary>
        protected string stateString;

        /// <summary>
        /// Guards reconnectTimer so that enabling and disabling from different threads cannot
        /// create or dispose it twice.
        /// </summary>
        private object locker = new object();
        private Timer reconnectTimer;
        private Driverbase driver;


        public event EventHandler ReconnectionRequired;


        protected ILog Logger { get; private set; }

        public DriverStateBase(Driverbase driver)
        {
            this.driver = driver;
            Logger = driver.Logger;
        }

        internal abstract bool IsOnline();
        internal virtual void Connect() { }
        internal virtual void Disconnect() { }
        /// <summary>
        /// States that cannot send return a copy of the packet marked DriverNotAccepted, so callers
        /// always get a status back.
        /// </summary>
        internal virtual MessagePacket SubmitMsg(MessagePacket msgpacket)
        {
            return new MessagePacket(msgpacket.Envelope, VeltaBex.Message.SMS.SmsProcessingStatus.DriverNotAccepted);
        }

        internal string GetStateString()
        {
            return this.stateString;
        }


        protected abstract void ChangeState(DriverStateBase newState);


        protected virtual void ConfigReconnection(bool enable)
        {

        }

        protected void EnableReconnect()
        {
            lock (locker)
            {
                // Only one timer exists at a time, and further calls do nothing while one is
                // assigned. An elapsed timer stays assigned, so the countdown is not re-armed
                // until DisableReconnect clears the field.
                if (this.reconnectTimer == null)
                {
                    // AutoReset false makes the 15000 ms timer raise Elapsed once per arming
                    // instead of repeating.
                    this.reconnectTimer = new Timer(15000)
                    {
                        AutoReset = false,
                    };

                    // The remove-then-add pair leaves exactly one subscription of the handler.
                    this.reconnectTimer.Elapsed -= new ElapsedEventHandler(reconnectTimer_Elapsed);
                    this.reconnectTimer.Elapsed += new ElapsedEventHandler(reconnectTimer_Elapsed);

                    this.reconnectTimer.Start();
                }
            }
        }

        internal void DisableReconnect()
        {
            lock (locker)
            {
                if (this.reconnectTimer != null)
                {
                    this.reconnectTimer.Close();
                    this.reconnectTimer.Elapsed -= this.reconnectTimer_Elapsed;
                    this.reconnectTimer.Dispose();
                    // Clearing the field lets the next EnableReconnect build a new timer.
                    this.reconnectTimer = null;
                }
            }
        }


        private void reconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            OnReconnectRequired();
        }

        private void OnReconnectRequired()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list if a subscriber detaches in between.
            var temp = ReconnectionRequired;
            if (temp != null)
                temp(this, new System.EventArgs());
        }

        public abstract void ModifyConfiguration(ConfigDriverBase configDriverBase);
        public virtual void TestMethod(object[] parameters)
        {
            Logger.Info("Base TestMethod Called");
        }
    }
}
