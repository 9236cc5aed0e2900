/*
 * Keep-alive transaction that accepts any RequestPdu and adds no behavior to SmppTransaction
 * beyond its own distinct type.
 */
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession
{
    internal class KeepAliveTransaction : SmppTransaction
    {
        public KeepAliveTransaction(ITransport transporter, RequestPdu request, int timeoutPeriod) : base(transporter, request, timeoutPeriod)
        {
        }
    }
}
