/*
 * Platform message of type "SMS" that carries an Envelope alongside the base sender, recipient and
 * content. Some constructors build a fresh text envelope from the message fields, while others
 * adopt a given envelope as is, so later changes to that envelope show through this message.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex.Message.SMS
{
    public class SmsMessage : Ozeki.VoIP.Message
    {
        public Envelope SmsEnvelope { get; set; }

        public SmsMessage(string id, IExtensionBase source, string sender, string recipient, string content)
            : base(id, source, sender, recipient, content, "text/plain", 10)
        {
            // Uses the ID already set by the base constructor, so the envelope and the message
            // share one id; a null source throws on the next line.
            SmsEnvelope = new EnvelopeSMSText(ID, sender, recipient, content);
            SmsEnvelope.ExtensionCreatedby = source.ExtensionID;
            MessageType = "SMS";
        }

        public SmsMessage(IExtension source, Envelope smsEnvelope, bool useBaseid)
            : base(source, smsEnvelope.Originator, smsEnvelope.Recipient, smsEnvelope.MessageData)
        {
            SmsEnvelope = smsEnvelope;
            if (useBaseid)
            {
                // Aligns the envelope's id with the message ID, which changes the caller's
                // envelope.
                SmsEnvelope.MessageId = ID;
            }
            MessageType = "SMS";
        }

        public SmsMessage(string id, IExtension source, Envelope incomingEnv)
            : base(id, source, incomingEnv.Originator, incomingEnv.Recipient, incomingEnv.MessageData, "text/plain", 10)
        {
            SmsEnvelope = incomingEnv;
            MessageType = "SMS";
        }

        public SmsMessage(IExtensionBase source, Envelope incomingEnv)
            : base(source, incomingEnv.Originator, incomingEnv.Recipient, incomingEnv.MessageData)
        {
            SmsEnvelope = incomingEnv;
            MessageType = "SMS";
        }

        public SmsMessage(IExtensionBase source, string from, string to, string message)
            : base(source, from, to, message, "text/plain")
        {
            MessageType = "SMS";
            // Also tags the envelope with the sender and records a creation entry in its history.
            SmsEnvelope = new EnvelopeSMSText(ID, from, to, message);
            SmsEnvelope.ExtensionCreatedby = source.ExtensionID;
            SmsEnvelope.ExtensionTag = from;
            SmsEnvelope.AddHistory("Created by " + from);
        }

        #region Overrides of Message

        public override Ozeki.VoIP.Message Clone()
        {
            // The first constructor builds a new envelope, and the initializer then replaces it
            // with this one, so the clone and the original share a single Envelope object.
            return new SmsMessage(ID, Source, Sender, Recipient, Content) { SmsEnvelope = SmsEnvelope };
        }

        #endregion
    }
}
