/*
 * A MessageCarrierTransaction that passes its transport, request, timeout and envelope id
 * unchanged to the base, moving the envelope id to the last argument.
 */
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession
{
    class SubmitTransaction : MessageCarrierTransaction
    {
        public SubmitTransaction(ITransport transporter, RequestPdu request, string envelopeId, int timeoutPeriod)
            : base(transporter, request, timeoutPeriod, envelopeId)
        {
           
        }
    }
}
