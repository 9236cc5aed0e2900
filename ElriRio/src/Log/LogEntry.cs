/*
 * Serializable log record holding a timestamp, severity, an integer position and message text,
 * with every property marked as a data contract member.
 */
using System;
using System.Runtime.Serialization;

namespace ElriRio.Log
{
    [DataContract]
    public class LogEntry
    {
        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        public LogLevel LogLevel { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
