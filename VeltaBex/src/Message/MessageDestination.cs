/*
 * Serializable pairing of an extension ID with a recipient; Sender and Content stay null until
 * set.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Message
{
    [DataContract]
    public class MessageDestination
    {
        [DataMember]
        public string Sender { get; set; }

        [DataMember]
        public string Recipient { get; private set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string ExtensionID { get; private set; }

        /// <summary>
        /// Recipient and ExtensionID can be set only here, while Sender and Content remain open to
        /// later assignment.
        /// </summary>
        public MessageDestination(string extensionID, string recipient)
        {
            Recipient = recipient;
            ExtensionID = extensionID;
        }

    }
}
