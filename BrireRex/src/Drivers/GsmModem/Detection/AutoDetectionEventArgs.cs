/*
 * Event data that carries the serial port settings for an automatic modem detection step.
 */
using System;
using PridaRa.Config;

namespace BrireRex.Drivers.GsmModem.Detection
{
    internal class AutoDetectionEventArgs : EventArgs
    {
        public SerialPortSettings PortSettings { get; set; }

        public AutoDetectionEventArgs(SerialPortSettings portSettings)
        {
            PortSettings = portSettings;
        }
    }
}
