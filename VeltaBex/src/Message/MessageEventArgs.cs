using System;

namespace VeltaBex.Message
{
    /// <summary>
    /// A message event of the message queue: the message, its new delivery status, the callback
    /// ID it is reported under and the destination extension.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(Ozeki.VoIP.Message message, DeliveryStatus status, string callbackId, string destination = null)
        {
            Message = message;
            Status = status;
            CallbackId = callbackId;
            Destination = destination;
        }

        public Ozeki.VoIP.Message Message { get; private set; }

        public DeliveryStatus Status { get; private set; }

        public string CallbackId { get; private set; }

        public string Destination { get; set; }

        /// <summary>
        /// Set when the message went to its destination without passing the queue.
        /// </summary>
        public bool NotQueued { get; set; }
    }
}
