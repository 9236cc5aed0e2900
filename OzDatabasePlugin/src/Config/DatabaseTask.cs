/*
 * Data-contract enum that names the kinds of database-backed task. EnumMember without a Value
 * serializes each member by its own name.
 */
using System.Runtime.Serialization;

namespace OzDatabasePlugin.Config
{
    [DataContract]
    public enum DatabaseTask
    {
        [EnumMember]
        Authenticator,
        [EnumMember]
        Reporter,
        [EnumMember]
        Logger,
        [EnumMember]
        SmsApi,
        [EnumMember]
        GartatorApi,
        [EnumMember]
        MessageReporter
    }
}
