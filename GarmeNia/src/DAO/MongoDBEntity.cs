using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.IdGenerators;

namespace GarmeNia.DAO
{
    /// <summary>
    /// Base of every document kept through a Dao. The id is a string, given a new ObjectId string on
    /// the first save when it is empty.
    /// </summary>
    [Serializable, DataContract]
    public class MongoDBEntity
    {
        [DataMember, BsonId(IdGenerator = typeof(StringObjectIdGenerator))]
        public string id { get; set; }
    }
}
