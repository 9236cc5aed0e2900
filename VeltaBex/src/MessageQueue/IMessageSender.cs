/*
 * Sending driver contract: as an IMessageQueueHandler it also carries the queue sizing and rate
 * members, and it adds delivered, undelivered, sent and not-sent events, a connection check, slot
 * handover and enqueue without a destination.
 */
using Ozeki.VoIP;
using VeltaBex.Message;
using System;

namespace VeltaBex.MessageQueue
{
    /// <summary>
    /// A queue driver for sending messages.
    /// </summary>
    public interface IMessageSender : IMessageQueueHandler
    {

        event EventHandler<MessageEventArgs> MessageNotSent;

        event EventHandler<MessageEventArgs> MessageDelivered;

        event EventHandler<MessageEventArgs> MessageUndelivered;

        event EventHandler<MessageEventArgs> MessageSent;

        event EventHandler<MessageEventArgs> IncomingMessage;

        void SlotAvailable(int slotCount);

        EnqueueResult EnqueueMessage(Ozeki.VoIP.Message message);
        
        bool IsConnected();
    }
}
