/*
 * Lists log severities from Error to Debug as serializable data-contract members.
 */
using System.Runtime.Serialization;

namespace GarmeNia.Util.Log
{
    [DataContract]
    public enum LogLevel {

        [EnumMember]
        Error,

        [EnumMember]
        Warning,

        [EnumMember]
        Info,

        [EnumMember]
        Debug
    }
}
