/*
 * Text-message envelope whose constructors fill the originator, the recipient and the text in
 * MessageData.
 */
using System;
using System.Runtime.Serialization;
namespace VeltaBex.Message.SMS
{
    [Serializable]
    [DataContract]
    public class EnvelopeSMSText : Envelope
    {
        public EnvelopeSMSText()
        {
        }

        /// <summary>
        /// Clone
        /// </summary>
        public EnvelopeSMSText(Envelope env)
            : base(env)
        {
            // Besides the members the base copy constructor takes, copies the endpoints and the
            // text. The copy still gets a new MessageId, empty ReferenceIds and the Iddle state,
            // and it shares History with the source.
            Originator = env.Originator;
            Recipient = env.Recipient;
            MessageData = env.MessageData;
        }

        public EnvelopeSMSText(string pbxMessageId, string originator, string recipient, string smsText)
            : base(pbxMessageId)
        {
            Originator = originator;
            Recipient = recipient;
            MessageData = smsText;
        }

        /// <summary>
        /// Without a message id, the envelope keeps the GUID string from the base constructor.
        /// </summary>
        public EnvelopeSMSText(string originator, string recipient, string smsText)
        {
            Originator = originator;
            Recipient = recipient;
            MessageData = smsText;
        }

        public override string GetTypeString()
        {
            return "SMS:TEXT";
        }
    }
}
