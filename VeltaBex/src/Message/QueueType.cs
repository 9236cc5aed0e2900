namespace VeltaBex.Message
{
    /// <summary>
    /// Sent and NotSent do not hold queued work; they only tag a message's final outcome.
    /// </summary>
    public enum QueueType
    {
        Inbox,

        Outbox,

        /// <summary>
        /// Only to identify that the message is a sent message.
        /// </summary>
        Sent,

        /// <summary>
        /// Only to identify that the message is a notsent message.
        /// </summary>
        NotSent
    }
}
