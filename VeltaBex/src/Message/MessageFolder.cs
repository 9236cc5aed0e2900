/*
 * Folder filter for messages, with All as value 0; DataContract serialization writes member names,
 * not numbers.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Message
{
    [DataContract]
    public enum MessageFolder
    {
        [EnumMember]
        All,

        [EnumMember]
        Inbox,

        [EnumMember]
        Outbox,

        [EnumMember]
        Sent,

        [EnumMember]
        NotSent
    }
}
