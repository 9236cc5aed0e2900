using System.Runtime.Serialization;

namespace VeltaBex.Message
{
    /// <summary>
    /// What a queue answered to a message handed to it: the message ID, the status and, once
    /// routed, the destination.
    /// </summary>
    [DataContract]
    public class EnqueueResult
    {
        public EnqueueResult(string id, ResultStatus status)
        {
            Id = id;
            Status = status;
        }

        [DataMember]
        public string Id { get; private set; }

        [DataMember]
        public ResultStatus Status { get; private set; }

        [DataMember]
        public MessageDestination Destination { get; set; }
    }
}
