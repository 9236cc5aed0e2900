/*
 * Message source driver contract: messages are registered with an EnqueueResult and released by
 * count rather than by identity, and incoming messages come in through a method, not an event.
 */
using System;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP;
using VeltaBex.Message;

namespace VeltaBex.MessageQueue
{
    public interface IMessageSource : IMessageQueueHandler
    {
        event EventHandler<MessageEventArgs> MessageSent;

        event EventHandler<MessageEventArgs> MessageNotSent;

        EnqueueResult TryRegisterMessage(Ozeki.VoIP.Message message);

        void UnregisterMessages(int messageCount);

        void IncomingMessage(Ozeki.VoIP.Message message);
    }
}
