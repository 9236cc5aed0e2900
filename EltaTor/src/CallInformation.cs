/*
 * Data-contract record for one call: caller ID, dialed number, destination, duration, state, the
 * codec for each direction, a recording flag and the direction. Every value except CallRecording
 * is a plain string, so no format is enforced here. Property names double as contract names, so
 * renaming OutboundVoideCodec changes the serialized member.
 */
using System;
using System.Runtime.Serialization;

namespace EltaTor
{
    using System.Web;
    using System.Web.Configuration;

    [DataContract]
    public class CallInformation
    {
        [DataMember]
        public String CallerId { get; set; }

        [DataMember]
        public String DialedNumber { get; set; }

        [DataMember]
        public String Destination { get; set; }

        [DataMember]
        public String Duration { get; set; }

        [DataMember]
        public String CallState { get; set; }

        [DataMember]
        public string InboundVoiceCodec { get; set; }

        [DataMember]
        public string OutboundVoideCodec { get; set; }

        [DataMember]
        public bool CallRecording { get; set; }

        [DataMember]
        public string Direction { get; set; }
    }
}
