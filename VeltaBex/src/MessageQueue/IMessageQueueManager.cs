/*
 * Central message queue contract: callers enqueue messages and register or unregister handler
 * drivers. The send rate is set per second, per minute, or per minute for one handler named by
 * string. Message lifecycle changes are raised as events.
 */
using System;
using System.Linq;
using Ozeki.VoIP;
using VeltaBex.Message;

namespace VeltaBex.MessageQueue
{
    public interface IMessageQueueManager
    {
        event EventHandler<MessageEventArgs> MessageNotSent;

        event EventHandler<MessageEventArgs> MessageSending;

        event EventHandler<MessageEventArgs> MessageDelivered;

        event EventHandler<MessageEventArgs> MessageSent;

        event EventHandler<MessageEventArgs> MessageQueued;

        event EventHandler<MessageEventArgs> IncomingMessage;

        double MessagesPerSecond { get; }

        /// <summary>
        /// Takes a whole number, while MessagesPerSecond reports a double.
        /// </summary>
        void SetMessagesPerSecond(int mps);

        void SetMessagesPerMinute(int mpm);

        void SetMessagesPerMinuteOfHandler(string handler, int mpm);

        /// <summary>
        /// Enqueues a message without destination. Destination set explicitly.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        EnqueueResult EnqueueMessage(Ozeki.VoIP.Message message, string destination = null);

        /// <summary>
        /// Register a message queue handler driver.
        /// </summary>
        /// <param name="handler"></param>
        void RegisterMessageHandler(IMessageQueueHandler handler);

        void UnregisterMessageHandler(IMessageQueueHandler handler);

        /// <summary>
        /// Optional defaults are compiled into callers, so changing them needs the callers rebuilt;
        /// the default status is VeltaBex.Message.DeliveryStatus.All (0), not the SMS flags enum of
        /// the same name.
        /// </summary>
        void NotifyMessageMovingAction(string messageOwner, string messageId = null, MessageRoutingAction action = MessageRoutingAction.DeliveryStatusChanged, 
                                       DeliveryStatus status = DeliveryStatus.All);

    }
}
