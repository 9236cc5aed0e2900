namespace BrireRex.SmsProtocols.Smpp.Session
{
    using BrireRex.SmsProtocols.Smpp.Network;
    using BrireRex.SmsProtocols.Smpp.Pdus;

    /// <summary>
    /// this class is for the MessageCarrier Transactions -data_sm/deliver_sm- 
    /// Those transactions carry an SMS message envelope
    /// </summary>
    class MessageCarrierTransaction : SmppTransaction
    {
        /// <summary>
        /// Ties the transaction to the envelope its PDU carries.
        /// </summary>
        public string EnvelopeId { get; private set; }

        public MessageCarrierTransaction(ITransport transporter, RequestPdu request, int timeoutPeriod, string envelopeId)
            :base(transporter, request, timeoutPeriod)
        {
            EnvelopeId = envelopeId;
           
        }
    }
}
