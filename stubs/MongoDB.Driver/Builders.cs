// Stand-in for the old MongoDB C# driver's MongoDB.Driver.Builders (Query, SortBy, IndexKeysBuilder,
// IndexOptions). Queries and sort orders are evaluated here over stored BsonDocuments.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoDB.Driver
{
    public interface IMongoQuery
    {
        bool Matches(BsonDocument document);
    }

    public interface IMongoSortBy
    {
        int Compare(BsonDocument x, BsonDocument y);
    }

    public interface IMongoIndexKeys
    {
    }

    public interface IMongoIndexOptions
    {
    }
}

namespace MongoDB.Driver.Builders
{
    public static class Query
    {
        public static IMongoQuery EQ(string name, BsonValue value)
        {
            return new FieldQuery(name, v => v.Equals(value));
        }

        public static IMongoQuery In(string name, IEnumerable<BsonValue> values)
        {
            var set = new HashSet<BsonValue>(values);
            return new FieldQuery(name, v => set.Contains(v));
        }

        private class FieldQuery : IMongoQuery
        {
            private readonly string name;
            private readonly Func<BsonValue, bool> test;

            public FieldQuery(string name, Func<BsonValue, bool> test)
            {
                this.name = name;
                this.test = test;
            }

            /// <summary>A missing field compares as null, as on the server.</summary>
            public bool Matches(BsonDocument document)
            {
                return test(document.GetValue(name, BsonNull.Value));
            }
        }
    }

    public static class SortBy
    {
        public static IMongoSortBy Descending(params string[] keys)
        {
            return new SortByBuilder(keys, -1);
        }

        private class SortByBuilder : IMongoSortBy
        {
            private readonly string[] keys;
            private readonly int direction;

            public SortByBuilder(string[] keys, int direction)
            {
                this.keys = keys;
                this.direction = direction;
            }

            public int Compare(BsonDocument x, BsonDocument y)
            {
                foreach (var key in keys)
                {
                    int c = x.GetValue(key, BsonNull.Value).CompareTo(y.GetValue(key, BsonNull.Value));
                    if (c != 0)
                        return c * direction;
                }
                return 0;
            }
        }
    }

    public class IndexKeysBuilder : IMongoIndexKeys
    {
        private readonly BsonDocument keys = new BsonDocument();

        public IndexKeysBuilder Descending(params string[] names)
        {
            foreach (var name in names)
                keys[name] = -1;
            return this;
        }

        public IndexKeysBuilder Hashed(string name)
        {
            keys[name] = "hashed";
            return this;
        }
    }

    public static class IndexOptions
    {
        public static IndexOptionsBuilder SetUnique(bool value)
        {
            return new IndexOptionsBuilder(new BsonDocument("unique", value));
        }
    }

    public class IndexOptionsBuilder : IMongoIndexOptions
    {
        private readonly BsonDocument options;

        internal IndexOptionsBuilder(BsonDocument options)
        {
            this.options = options;
        }
    }
}
