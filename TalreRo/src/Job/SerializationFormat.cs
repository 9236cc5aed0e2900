using System.Runtime.Serialization;

namespace TalreRo.Job {
    /// <summary>
    /// Data contract members let the format cross the WCF service boundary.
    /// </summary>
    [DataContract]
    public enum SerializationFormat {
        [EnumMember]
        Csv = 0,
        [EnumMember]
        Txt = 1,
        [EnumMember]
        Xml = 2
    }
}
