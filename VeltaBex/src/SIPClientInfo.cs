/*
 * Serializable pair of a SIP client's remote endpoint and its user-agent text.
 */
using System.Runtime.Serialization;

namespace VeltaBex
{
    [DataContract]
    public class SIPClientInfo
    {
        [DataMember]
        public string RemoteEndPoint { get; set; }
        [DataMember]
        public string UserAgent { get; set; }
    }
}
