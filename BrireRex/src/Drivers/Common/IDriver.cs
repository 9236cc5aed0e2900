using System;
using GarmeNia.Util;
using PridaRa;
using PridaRa.Config;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex;

namespace BrireRex.Drivers.Common
{
    /// <summary>
    /// Common base for GSM modem and SMPP client drivers. It is also an extension and an outside
    /// line of the phone system. It is IDisposable, so its owner must dispose it when done.
    /// </summary>
    public interface IDriver : IExtension, IOutsideLine, IDisposable // GSM and SMPP Client driver base interface
    {
        string DriverName { get; set; }

        string DriverId { get; set; }

        log4net.ILog Logger { get; }

        /// <summary>
        /// Connect and Disconnect are the explicit lifecycle calls. Use IsOnline for the link state
        /// rather than parsing State, which is a display string whose wording differs by driver.
        /// </summary>
        void Connect();

        void Disconnect();

        /// <summary>
        /// Submit a new GSM message
        /// </summary>
        /// <param name="msgpacket">The Message to send</param>
        MessagePacket SubmitMessage(MessagePacket msgpacket);


        /// <summary>
        /// Event fired when a envelope(SMS) has arrived from the outside world of driver
        /// </summary>
        event EventHandler<EnvelopeEventArgs> InComingEnvelopeReceived;


        /// <summary>
        /// Event fired when the driver wants to save request
        /// </summary>
        event EventHandler<GenericEventArgs<ConfigDriverBase>> SaveConfigurationRequired;

        /// <summary>
        /// Event fired when driver availability is changed
        /// </summary>
        event EventHandler<GenericEventArgs<Boolean>> DriverAvailabilityChanged;


        /// <summary>
        /// Gets the driver configuration
        /// </summary>
        /// <returns>Config handler for the selected driver type - to be casted when used</returns>
        ConfigDriverBase GetConfig();


        /// <summary>
        /// Sets the driver configuration
        /// </summary>
        /// <param name="newconfig">Config handler for the selected driver type - to be casted when you want to access members</param>
        void SetConfig(ConfigDriverBase newconfig);


        /// <summary>
        /// Number of envelopes in the driver's input queue. PBX can (and will) query driver's queue count but Driver should not
        /// modify or check the Extensions queue - which is never changed via driver, just by the Service, which is not readable for the Driver
        /// </summary>
        int ProcessQueueCount { get; }


        /// <summary>
        /// String representation of the driver's current state. Can be Offline / Online or more detailed names depending on which driver is it
        /// </summary>
        string State { get; }


        /// <summary>
        /// Debug Message use by Common Debug Message Sending utility
        /// </summary>
        /// <param name="hexstring">HexString of PDU</param>
        void DebugSendPdu(String hexstring);


        /// <summary>
        /// Check driver connection status
        /// </summary>
        Boolean IsOnline();

    }
}
