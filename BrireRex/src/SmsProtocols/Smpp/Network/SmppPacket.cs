/*
 * Event data that carries one decoded SMPP PDU from the transport to subscribers.
 */
using System;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    internal class SmppPacket : EventArgs
    {
        public SmppPdu Pdu { get; private set; }

        public SmppPacket(SmppPdu pdu)
        {
            this.Pdu = pdu;
        }
    }
}
