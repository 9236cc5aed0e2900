// Stand-in for the old MongoDB C# driver (1.x "legacy" API: MongoCollection, MongoCollection<T>, MongoCursor<T>).
// Documents are serialized with MongoDB.Bson and kept in one file per collection; queries, sorts,
// skip and counts are evaluated here over the stored BsonDocuments. Indexes are not kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoDB.Driver
{
    public abstract class MongoCollection
    {
        internal readonly CollectionFile File;

        internal MongoCollection(CollectionFile file)
        {
            File = file;
        }

        public long Count()
        {
            return File.Snapshot().Count;
        }

        public void Drop()
        {
            File.Drop();
        }

        /// <summary>Indexes only speed up a real server; nothing is kept.</summary>
        public void EnsureIndex(IMongoIndexKeys keys)
        {
        }

        public void EnsureIndex(IMongoIndexKeys keys, IMongoIndexOptions options)
        {
        }

        public IEnumerable<TDocument> FindAllAs<TDocument>()
        {
            return new MongoCursor<TDocument>(this);
        }

        public void Remove(IMongoQuery query)
        {
            File.Remove(query.Matches);
        }

        /// <summary>Inserts the document, or replaces the stored one with the same _id. An empty id is generated first.</summary>
        public void Save<TNominalType>(TNominalType document)
        {
            bool isNew = false;
            var idProvider = BsonSerializer.LookupSerializer(typeof(TNominalType)) as IBsonIdProvider;
            object id;
            Type idType;
            IIdGenerator idGenerator;
            if (idProvider != null && idProvider.GetDocumentId(document, out id, out idType, out idGenerator) && idGenerator != null && idGenerator.IsEmpty(id))
            {
                idProvider.SetDocumentId(document, idGenerator.GenerateId(this, document));
                isNew = true;
            }
            File.Save(document.ToBsonDocument<TNominalType>(), isNew);
        }
    }

    public class MongoCollection<TDefaultDocument> : MongoCollection
    {
        internal MongoCollection(CollectionFile file) : base(file)
        {
        }

        public MongoCursor<TDefaultDocument> FindAll()
        {
            return new MongoCursor<TDefaultDocument>(this);
        }
    }

    public class MongoCursor<TDocument> : IEnumerable<TDocument>
    {
        private readonly MongoCollection collection;
        private IMongoSortBy sortBy;
        private int skip;

        internal MongoCursor(MongoCollection collection)
        {
            this.collection = collection;
        }

        public MongoCursor<TDocument> SetSortOrder(IMongoSortBy sortBy)
        {
            this.sortBy = sortBy;
            return this;
        }

        public MongoCursor<TDocument> SetSkip(int skip)
        {
            this.skip = skip;
            return this;
        }

        public IEnumerator<TDocument> GetEnumerator()
        {
            IEnumerable<BsonDocument> documents = collection.File.Snapshot();
            if (sortBy != null)
            {
                var sorted = documents.ToList();
                // List.Sort is not stable; the position breaks ties so equal keys keep insertion order.
                var order = sorted.Select((d, i) => new { d, i }).ToList();
                order.Sort((a, b) => { int c = sortBy.Compare(a.d, b.d); return c != 0 ? c : a.i.CompareTo(b.i); });
                documents = order.Select(x => x.d);
            }
            return documents.Skip(skip).Select(d => BsonSerializer.Deserialize<TDocument>(d)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One collection file: BSON documents one after another. Every collection object over the same
    /// path shares one instance, so all DAOs of the process see each other's writes at once.
    /// </summary>
    internal class CollectionFile
    {
        private static readonly Dictionary<string, CollectionFile> files = new Dictionary<string, CollectionFile>();
        private readonly string path;
        private List<BsonDocument> documents;

        private CollectionFile(string path)
        {
            this.path = path;
        }

        public static CollectionFile Open(string path)
        {
            path = Path.GetFullPath(path);
            lock (files)
            {
                CollectionFile file;
                if (!files.TryGetValue(path, out file))
                    files[path] = file = new CollectionFile(path);
                return file;
            }
        }

        public List<BsonDocument> Snapshot()
        {
            lock (this)
                return new List<BsonDocument>(Load());
        }

        public void Save(BsonDocument document, bool isNew)
        {
            lock (this)
            {
                var list = Load();
                int index = isNew ? -1 : list.FindIndex(d => d.Contains("_id") && d["_id"].Equals(document.GetValue("_id", BsonNull.Value)));
                if (index < 0)
                {
                    list.Add(document);
                    using (var stream = new FileStream(path, FileMode.Append, FileAccess.Write))
                    {
                        var bytes = document.ToBson();
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                else
                {
                    list[index] = document;
                    Write(list);
                }
            }
        }

        public void Remove(Func<BsonDocument, bool> match)
        {
            lock (this)
            {
                var list = Load();
                if (list.RemoveAll(d => match(d)) > 0)
                    Write(list);
            }
        }

        public void Drop()
        {
            lock (this)
            {
                documents = new List<BsonDocument>();
                System.IO.File.Delete(path);
            }
        }

        private List<BsonDocument> Load()
        {
            if (documents == null)
            {
                documents = new List<BsonDocument>();
                if (System.IO.File.Exists(path))
                {
                    var bytes = System.IO.File.ReadAllBytes(path);
                    for (int offset = 0; offset + 4 <= bytes.Length; )
                    {
                        int length = BitConverter.ToInt32(bytes, offset);
                        documents.Add(BsonSerializer.Deserialize<BsonDocument>(new MemoryStream(bytes, offset, length)));
                        offset += length;
                    }
                }
            }
            return documents;
        }

        private void Write(List<BsonDocument> list)
        {
            using (var stream = new MemoryStream())
            {
                foreach (var document in list)
                {
                    var bytes = document.ToBson();
                    stream.Write(bytes, 0, bytes.Length);
                }
                System.IO.File.WriteAllBytes(path, stream.ToArray());
            }
        }
    }
}
