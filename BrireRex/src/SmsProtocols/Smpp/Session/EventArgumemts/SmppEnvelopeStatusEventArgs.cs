/*
 * Event data that carries a message id, an owner string and an SMPP processing status; the id and
 * owner are fixed when it is built, while Status can still be changed later by whoever holds the
 * instance.
 */
using System;

namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    internal class SmppEnvelopeStatusEventArgs : EventArgs
    {
        public string MessageId
        {

            get;

            private set;
        }

        public string Owner
        {

            get;

            private set;
        }

        public SmppProcessingStatus Status
        {

            get;

            set;
        }

        public SmppEnvelopeStatusEventArgs(string messageId, string owner, SmppProcessingStatus status)
        {
            MessageId = messageId;
            Owner = owner;
            Status = status;
        }
    }
}
