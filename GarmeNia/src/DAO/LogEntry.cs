using System;
using System.Runtime.Serialization;
using GarmeNia.DAO;
using MongoDB.Bson.Serialization.Attributes;

namespace GarmeNia.Util.Log
{
    /// <summary>
    /// One log line as stored by LogEntryDao and shown by the log page.
    /// </summary>
    [DataContract]
    public class LogEntry : MongoDBEntity
    {
        [DataMember] public string Level { get; set; }
        [DataMember] public string Logger { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string Thread { get; set; }
        [DataMember, BsonDateTimeOptions(Kind = DateTimeKind.Local)] public DateTime Time { get; set; }
        [DataMember] public string TimeString { get; set; }
        [DataMember] public int LogCode { get; set; }
    }
}
