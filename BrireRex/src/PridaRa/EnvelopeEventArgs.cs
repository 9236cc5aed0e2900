/*
 * Event arguments that hand one SMS Envelope to handlers, set only by the constructor.
 */
using System;
using VeltaBex.Message.SMS;

namespace PridaRa
{
    public class EnvelopeEventArgs : EventArgs
    {
        public Envelope Envelope { get; private set; }
        public EnvelopeEventArgs(Envelope envelope)
        {
            Envelope = envelope;
        }
    }
}
