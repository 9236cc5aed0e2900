/*
 * Shared base for the GSM modem driver states. The constructor copies the driver's communicator,
 * modem detector and config into properties, so each state reaches them without going back to the
 * driver. Autodetection, AT sending and event unwiring are empty or return false here, so any
 * state that supports them must override them. ModifyConfiguration replaces the held config and
 * passes its Enabled flag to ConfigReconnection.
 */
namespace BrireRex.Drivers.GsmModem.States
{
    using System;
    using BrireRex.Config;
    using BrireRex.Drivers.Common;
    using BrireRex.Drivers.GsmModem;
    using BrireRex.Drivers.GsmModem.Detection;
    using BrireRex.Log;
    using PridaRa.Config;
    using GarmeNia;    

    /// <summary>
    /// State base for GSM modem driver
    /// </summary>
    internal abstract class StateBaseGsmModem : DriverStateBase
    {
        /// <summary>
        /// Communication manager
        /// </summary>
        protected SerialPortCommunicator Communicator { get; private set; }

        protected GsmModemDetector ModemDetector { get; private set; }

        /// <summary>
        /// Configuration of this driver instance
        /// </summary>
        protected ConfigGSMModemDriver CurrentConfig { get; set; }

        protected DriverGsmModem Driver { get; private set; }

        public StateBaseGsmModem(DriverGsmModem gsmDriver) : base(gsmDriver)
        {
            this.Driver = gsmDriver;
            this.Communicator = gsmDriver.communicator;
            this.ModemDetector = gsmDriver.modemDetector;
            // The config is cast to ConfigGSMModemDriver, so a driver whose GetConfig returns
            // another type throws InvalidCastException here.
            this.CurrentConfig = (ConfigGSMModemDriver)gsmDriver.GetConfig();
        }

        internal virtual bool AutodetectSerialPort(string portName)
        {
            return false;
        }

        internal virtual void AutoDetctionStop()
        { }

        internal virtual void SendAt(string command)
        { }

        protected void UnWirefromEvents()
        { }

        protected void LOG(string msg)
        {
            // msg is wrapped in brackets on its own line: "abc" is logged as "data received :", a
            // newline, then "[abc", a newline and "]".
            Logger.Debug(String.Format("data received :{0}[{1}{0}]", Environment.NewLine, msg));
        }

        public override void ModifyConfiguration(ConfigDriverBase configDriverBase)
        {
            this.CurrentConfig = (ConfigGSMModemDriver)configDriverBase;
            this.ConfigReconnection(this.CurrentConfig.Enabled);
        }

        internal override bool IsOnline()
        {
            return false;
        }
    }
}
