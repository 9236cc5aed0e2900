using System.Runtime.Serialization;

namespace VeltaBex.Message
{
    /// <summary>
    /// Serialized by name through EnumMember. Renaming a member breaks clients that exchange this
    /// contract.
    /// </summary>
    [DataContract]
    public enum DeliveryStatus
    {
        /// <summary>
        /// All is 0. It is the default filter value used by NotifyMessageMovingAction, not a real
        /// message state.
        /// </summary>
        [EnumMember]
        All=0,

        [EnumMember]
        Idle,

        [EnumMember]
        /// <summary>
        /// The message was added to the message queue, but not sent yet.
        /// </summary>
        Queued,

        [EnumMember]
        /// <summary>
        /// The message sending has been started. Status is changed to sent/failed when it is completed.
        /// </summary>
        Sending,

        [EnumMember]
        /// <summary>
        /// Message has been sent.
        /// </summary>
        Sent,

        [EnumMember]
        /// <summary>
        /// The message wasn't sent (e.g. Sip account wasn't registered, etc.)
        /// </summary>
        NotSent,

         [EnumMember]
        /// <summary>
        /// Message has been delivered
        /// </summary>
        Delivered,
        
        [EnumMember]
        /// <summary>
        /// Message is undelivered
        /// </summary>
        Undelivered,

        [EnumMember]
        /// <summary>
        /// Message is incoming message
        /// </summary>
        Incoming,

        [EnumMember]
        /// <summary>
        /// Incoming message forwarded
        /// </summary>
        IncomingForwarded,

        [EnumMember]
        /// <summary>
        /// Incoming message forwarding failed
        /// </summary>
        IncomingForwardingFailed
    }
}
