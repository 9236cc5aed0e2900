using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GarmeNia.DAO;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using MongoDB.Driver.Linq;

namespace GarmeNia.Util.Log
{
    /// <summary>
    /// Keeps log entries in the "LogEntry" collection, or in a collection named after a logger, and
    /// reads them back page by page.
    /// </summary>
    public class LogEntryDao : Dao<LogEntry>
    {
        /// <summary>Logger collections written since the start; TrimTables trims these too.</summary>
        private static readonly ConcurrentDictionary<string, bool> loggerCollections = new ConcurrentDictionary<string, bool>();

        /// <summary>Trimming keeps only this many of the newest entries in each collection.</summary>
        private readonly int entryLimit;

        public LogEntryDao() : this(10000)
        {
        }

        public LogEntryDao(int entryLimit)
        {
            this.entryLimit = entryLimit;
        }

        public bool IsReady
        {
            get { return Repository != null; }
        }

        public void Save(LogEntry entry, string collectionName)
        {
            loggerCollections[collectionName] = true;
            InvokeOnDb(() => Repository.GetCollection<LogEntry>(collectionName).Save(entry));
        }

        /// <summary>
        /// Returns page currentPage (from 0) of limit entries that pass every condition, newest first
        /// unless ascending; null on a database error. An empty loggerName reads the main collection.
        /// fromDate is not applied here: the caller puts any date filter into the conditions.
        /// </summary>
        public List<LogEntry> PaginateByConditions(string loggerName, List<Expression<Func<LogEntry, bool>>> conditions, int limit, int currentPage, DateTime? fromDate, bool ascending)
        {
            List<LogEntry> page = null;
            InvokeOnDb(() =>
            {
                var collection = string.IsNullOrEmpty(loggerName) ? GetCollection() : Repository.GetCollection<LogEntry>(loggerName);
                var entries = collection.AsQueryable<LogEntry>();
                foreach (var condition in conditions)
                    entries = entries.Where(condition);
                entries = ascending ? entries.OrderBy(e => e.Time) : entries.OrderByDescending(e => e.Time);
                page = entries.Skip(currentPage * limit).Take(limit).ToList();
            });
            return page;
        }

        /// <summary>Deletes all but the newest entryLimit entries of the main and the logger collections.</summary>
        public void TrimTables()
        {
            InvokeOnDb(() =>
            {
                foreach (var name in new[] { typeof(LogEntry).Name }.Concat(loggerCollections.Keys))
                {
                    var collection = Repository.GetCollection<LogEntry>(name);
                    if (collection.Count() <= entryLimit)
                        continue;
                    var old = collection.FindAll().SetSortOrder(SortBy.Descending("Time")).SetSkip(entryLimit).Select(e => BsonValue.Create(e.id)).ToList();
                    collection.Remove(Query.In("_id", old));
                }
            });
        }
    }
}
