/*
 * Describes one stored message for subscription summaries: its ID, context class, whether it is
 * new and whether it is urgent. Equality and hash code use the ID alone, so two contexts with the
 * same ID count as the same message whatever their flags.
 */
using Ozeki.VoIP.SIP;
using GarmeNia.Util;
namespace VeltaBex.Subscription
{
    public class MessageContext
    {
        public string ID { get; private set; }
        public MessageContextClass ContextClass { get; private set; }
        
        /// <summary>
        /// The internal setter lets code in this assembly mark the message read after construction;
        /// the other properties are fixed once set.
        /// </summary>
        public bool NewMessage { get; internal set; }
        public bool Urgent { get; private set; }

        public MessageContext(string id, MessageContextClass contextClass, bool newMessage, bool urgent = false)
        {
            ID = id;
            ContextClass = contextClass;
            NewMessage = newMessage;
            Urgent = urgent;
        }

        public override bool Equals(object obj)
        {
            MessageContext msg = obj as MessageContext;
            if (msg == null)
            {
                return false;
            }

            if (msg.ID != ID)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // ID must be non-null, or hashing throws.
            return ID.GetHashCode();
        }
    }
}
