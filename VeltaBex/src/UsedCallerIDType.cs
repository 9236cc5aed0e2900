/*
 * Lists which caller ID an outgoing call uses, serialized by member name.
 */
using System.Runtime.Serialization;

namespace VeltaBex
{
    [DataContract]
    public enum UsedCallerIDType
    {
        [EnumMember]
        PrimaryPhoneNumber,
        [EnumMember]
        SpecifiedCallerID,
        [EnumMember]
        ExtensionSpecified
    }
}
