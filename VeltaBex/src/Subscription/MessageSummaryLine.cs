/*
 * Counts the messages of one context class in four buckets: new, old, new urgent and old urgent.
 * The NewMessage and Urgent flags of a MessageContext choose the bucket. Every change happens
 * under one private lock.
 */
using Ozeki.VoIP.SIP;
namespace VeltaBex.Subscription
{
    public class MessageSummaryLine
    {
        object _sync;

        public MessageContextClass ContextClass { get; private set; }

        public int NewMessages { get; private set; }
        public int OldMessages { get; private set; }

        public int NewUrgentMessages { get; private set; }
        public int OldUrgentMessages { get; private set; }

        public MessageSummaryLine(MessageContextClass contextClass)
        {
            ContextClass = contextClass;
            _sync = new object();
        }

        /// <summary>
        /// The four branches cover every combination of the two flags, so each call increments
        /// exactly one counter. Example: a new urgent message raises NewUrgentMessages only.
        /// </summary>
        internal void AddMessage(MessageContext message)
        {
            lock (_sync)
            {
                if (message.NewMessage && !message.Urgent)
                {
                    NewMessages++;
                }
                else if (!message.NewMessage && !message.Urgent)
                {
                    OldMessages++;
                }
                else if (message.NewMessage && message.Urgent)
                {
                    NewUrgentMessages++;
                }
                else if (!message.NewMessage && message.Urgent)
                {
                    OldUrgentMessages++;
                }
            }
        }

        /// <summary>
        /// Moves one count from new to old for a non-urgent message. The count is not checked, so a
        /// call when NewMessages is zero leaves it at -1.
        /// </summary>
        internal void MessageRead()
        {
            lock (_sync)
            {
                NewMessages--;
                OldMessages++;
            }
        }

        /// <summary>
        /// Makes the same move between the urgent counters.
        /// </summary>
        internal void UrgentMessageRead()
        {
            lock (_sync)
            {
                NewUrgentMessages--;
                OldUrgentMessages++;
            }
        }
    }
}
