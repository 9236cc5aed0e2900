/*
 * Server-side transaction for an outgoing deliver_sm, tying it to the id of the envelope it
 * carries.
 */
namespace BrireRex.SmsProtocols.Smpp.Session.ServerSession
{
    using BrireRex.SmsProtocols.Smpp.Network;
    using BrireRex.SmsProtocols.Smpp.Pdus;
    class DeliverSmTransaction : MessageCarrierTransaction
    {
        /// <summary>
        /// Takes envelopeId before timeoutPeriod, the reverse of the base constructor, and passes
        /// them to the base in the base's order.
        /// </summary>
        public DeliverSmTransaction(ITransport transporter, RequestPdu request, string envelopeId , int timeoutPeriod)
            :base(transporter,request,timeoutPeriod, envelopeId)
        { }

    }
}
