using BrireRex.SmsProtocols.Smpp.Pdus;
using System;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    /// <summary>
    /// Sends PDUs one at a time. Received PDUs and a close by the remote end are reported only
    /// through the events.
    /// </summary>
    interface ITransport
    {
        void Send(SmppPdu smppPdu);
        
        /// <summary>
        /// Event fired when a Pdu arrives from the remote end of this Transport connection
        /// </summary>
        event EventHandler<SmppPacket> SmppPduReceived;

        /// <summary>
        /// Event fired when connection us losed by remotesid
        /// </summary>
        event EventHandler ConnectionClosedByRemote;
    }
}
