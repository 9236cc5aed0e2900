// Stand-in for the old MongoDB C# driver (1.x "legacy" API: MongoClient.GetServer, MongoServer, MongoDatabase).
// No MongoDB server runs here: a database is a folder "Database/<name>" beside the program
// (AppDomain base directory) and each collection is one file of BSON documents in it.
using System;
using System.IO;
using MongoDB.Bson;

namespace MongoDB.Driver
{
    public class MongoClient
    {
        /// <summary>The host in the connection string is not contacted; the data stays in local files.</summary>
        public MongoClient(string connectionString)
        {
        }

        public MongoServer GetServer()
        {
            return new MongoServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database"));
        }
    }

    public class MongoServer
    {
        private readonly string dataPath;

        internal MongoServer(string dataPath)
        {
            this.dataPath = dataPath;
        }

        public MongoDatabase GetDatabase(string databaseName)
        {
            return new MongoDatabase(Path.Combine(dataPath, databaseName));
        }
    }

    public class MongoDatabase
    {
        private readonly string path;

        internal MongoDatabase(string path)
        {
            this.path = path;
            Directory.CreateDirectory(path);
        }

        public MongoCollection<TDefaultDocument> GetCollection<TDefaultDocument>(string collectionName)
        {
            return new MongoCollection<TDefaultDocument>(CollectionFile.Open(Path.Combine(path, collectionName + ".bson")));
        }

        public MongoCollection<BsonDocument> GetCollection(string collectionName)
        {
            return GetCollection<BsonDocument>(collectionName);
        }

        public void DropCollection(string collectionName)
        {
            GetCollection(collectionName).Drop();
        }
    }
}
