using System;
using System.Threading;
using VeltaBex.Message;

namespace VeltaBex.MessageQueue
{
    /// <summary>
    /// Base of the handlers that bring messages in (database, SMPP clients). A message takes a
    /// queue slot when registered and frees it when the queue manager has taken it on.
    /// </summary>
    public abstract class MessageSourceQueueHandler : AbstractMessageQueueHandler, IMessageSource
    {
        public event EventHandler<MessageEventArgs> MessageSent;
        public event EventHandler<MessageEventArgs> MessageNotSent;

        protected MessageSourceQueueHandler(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Delivers a message addressed to this source back to its own side.
        /// </summary>
        protected abstract void SendIncomingMessage(Ozeki.VoIP.Message message);

        public EnqueueResult TryRegisterMessage(Ozeki.VoIP.Message message)
        {
            return TryRegisterMessageInternal(message) ?? new EnqueueResult(message.ID, ResultStatus.Accepted);
        }

        public void UnregisterMessages(int messageCount)
        {
            Dequeued = true;
            for (int i = 0; i < messageCount && currentQueueSize > 0; i++)
                Interlocked.Decrement(ref currentQueueSize);
        }

        public void IncomingMessage(Ozeki.VoIP.Message message)
        {
            SendIncomingMessage(message);
        }

        /// <summary>
        /// A source sends nothing itself: the queue manager takes its messages.
        /// </summary>
        protected override void SenderLoop()
        {
        }

        protected void OnMessageSent(MessageEventArgs e)
        {
            var handler = MessageSent;
            if (handler != null)
                handler(this, e);
        }

        protected void OnMessageNotSent(MessageEventArgs e)
        {
            var handler = MessageNotSent;
            if (handler != null)
                handler(this, e);
        }
    }
}
