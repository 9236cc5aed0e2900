using System;
using System.Collections.Generic;
using System.Threading;
using VeltaBex.Message;

namespace VeltaBex.MessageQueue
{
    /// <summary>
    /// Base of the drivers that send messages out (e-mail, SMS). Accepted messages wait in the
    /// outbox; each slot the queue manager grants sends one of them on the sender thread.
    /// </summary>
    public abstract class MessageSenderQueueHandler : AbstractMessageQueueHandler, IMessageSender
    {
        private int _grantedSlots;

        public event EventHandler<MessageEventArgs> MessageNotSent;
        public event EventHandler<MessageEventArgs> MessageDelivered;
        public event EventHandler<MessageEventArgs> MessageUndelivered;
        public event EventHandler<MessageEventArgs> MessageSent;
        public event EventHandler<MessageEventArgs> IncomingMessage;

        protected MessageSenderQueueHandler(string id)
            : base(id)
        {
            lock (senderLock)
                outbox = new LinkedList<Ozeki.VoIP.Message>();
        }

        /// <summary>
        /// Hands one message to the transport.
        /// </summary>
        public abstract void SendOutMessage(Ozeki.VoIP.Message message);

        public EnqueueResult EnqueueMessage(Ozeki.VoIP.Message message)
        {
            var result = TryRegisterMessageInternal(message);
            if (result != null)
                return result;
            lock (senderLock)
                outbox.AddLast(message);
            return new EnqueueResult(message.ID, ResultStatus.Accepted);
        }

        public void SlotAvailable(int slotCount)
        {
            Dequeued = true;
            if (slotCount < 1)
                return;
            Interlocked.Add(ref _grantedSlots, slotCount);
            senderResetEvent.Set();
        }

        protected override void SenderLoop()
        {
            while (true)
            {
                senderResetEvent.Wait();
                senderResetEvent.Reset();
                while (_grantedSlots > 0)
                {
                    Ozeki.VoIP.Message message;
                    lock (senderLock)
                    {
                        if (outbox == null || outbox.Count == 0)
                        {
                            Interlocked.Exchange(ref _grantedSlots, 0);
                            break;
                        }
                        message = outbox.First.Value;
                        outbox.RemoveFirst();
                    }
                    Interlocked.Decrement(ref _grantedSlots);
                    Interlocked.Decrement(ref currentQueueSize);
                    try
                    {
                        SendOutMessage(message);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Message " + message.ID + " could not be sent", ex);
                        OnMessageNotSent(new MessageEventArgs(message, DeliveryStatus.NotSent, message.ID));
                    }
                }
            }
        }

        /// <summary>
        /// Passes a message that came in through this driver to the queue manager; Rejected when
        /// the driver is not registered at a manager.
        /// </summary>
        protected EnqueueResult EnqueueIncomingMessage(Ozeki.VoIP.Message message)
        {
            var handler = IncomingMessage;
            if (handler == null)
                return new EnqueueResult(message.ID, ResultStatus.Rejected);
            handler(this, new MessageEventArgs(message, DeliveryStatus.Incoming, message.ID));
            return new EnqueueResult(message.ID, ResultStatus.Accepted);
        }

        protected void OnMessageSent(MessageEventArgs e)
        {
            Raise(MessageSent, e);
        }

        protected void OnMessageNotSent(MessageEventArgs e)
        {
            Raise(MessageNotSent, e);
        }

        protected void OnMessageDelivered(MessageEventArgs e)
        {
            Raise(MessageDelivered, e);
        }

        protected void OnMessageUndelivered(MessageEventArgs e)
        {
            Raise(MessageUndelivered, e);
        }

        private void Raise(EventHandler<MessageEventArgs> handler, MessageEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }
    }
}
