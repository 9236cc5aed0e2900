/*
 * Marks an unbind as its own transaction kind so completion handlers can tell it apart; all of its
 * behaviour comes from SmppTransaction.
 */
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session
{
    internal class UnbindTransaction : SmppTransaction
    {
        public UnbindTransaction(ITransport transporter, RequestPdu request, int timeoutPeriod)
            : base(transporter, request, timeoutPeriod)
        {

        }
    }
}
