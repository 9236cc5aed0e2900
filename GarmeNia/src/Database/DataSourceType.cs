/*
 * Lists the four kinds of database source, each a serializable data-contract member.
 */
using System.Runtime.Serialization;

namespace GarmeNia.Database
{
    [DataContract]
    public enum DataSourceType
    {
        [EnumMember]
        MSSQL,
        [EnumMember]
        MySQL,
        [EnumMember]
        Odbc,
        [EnumMember]
        OleDb
    }
}
