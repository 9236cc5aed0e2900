/*
 * Event data that hands a submitted SMS envelope to listeners together with the id of the
 * transaction that carried it.
 */
using System;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    class SubmitedEnvelopeEventargs:EventArgs
    {
        public VeltaBex.Message.SMS.Envelope Envelope { get; private set; }
        public uint TransactionId { get; private set; }

        public SubmitedEnvelopeEventargs(uint trId, VeltaBex.Message.SMS.Envelope envelope)
            : base()
        {
            this.Envelope = envelope;
            this.TransactionId = trId;
        }
    }
}
