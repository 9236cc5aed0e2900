/*
 * Lists the directions a call-history record can have, serialized by member name.
 */
using System.Runtime.Serialization;


namespace VeltaBex.CallHistory
{
    [DataContract]
    public enum CallDirection
    {
        [EnumMember]
        Internal,
        [EnumMember]
        External,
        [EnumMember]
        Inbound,
        [EnumMember]
        Outbound
    }
}
