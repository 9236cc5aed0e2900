// Stand-in for the old MongoDB C# driver's MongoDB.Driver.Linq (AsQueryable over a collection).
// The query runs in memory (LINQ to Objects) over the documents stored when AsQueryable is called.
using System.Linq;

namespace MongoDB.Driver.Linq
{
    public static class LinqExtensionMethods
    {
        public static IQueryable<T> AsQueryable<T>(this MongoCollection collection)
        {
            return collection.FindAllAs<T>().ToList().AsQueryable();
        }
    }
}
