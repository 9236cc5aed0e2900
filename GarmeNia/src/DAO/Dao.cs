using System;
using System.Linq;
using System.Linq.Expressions;
using log4net;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using MongoDB.Driver.Linq;

namespace GarmeNia.DAO
{
    /// <summary>
    /// Keeps the entities of type T in the collection named after the type. Database failures are
    /// logged to the "System.MongoDB" logger (which the MongoDB log appender skips) and not thrown.
    /// </summary>
    public class Dao<T> where T : MongoDBEntity
    {
        private const string ConnectionString = "mongodb://localhost";
        private const string DatabaseName = "PhoneSystem";
        private static readonly ILog log = LogManager.GetLogger("System.MongoDB");

        /// <summary>Null when the database could not be opened.</summary>
        protected MongoDatabase Repository { get; private set; }

        public Dao()
        {
            try
            {
                Repository = new MongoClient(ConnectionString).GetServer().GetDatabase(DatabaseName);
            }
            catch (Exception e)
            {
                log.Error("Cannot open the database", e);
            }
        }

        protected MongoCollection<T> GetCollection()
        {
            return Repository.GetCollection<T>(typeof(T).Name);
        }

        protected void InvokeOnDb(Action action)
        {
            if (Repository == null)
                return;
            try
            {
                action();
            }
            catch (Exception e)
            {
                log.Error("Database operation failed", e);
            }
        }

        public IQueryable<T> GetAll()
        {
            return GetCollection().AsQueryable<T>();
        }

        public IQueryable<T> GetAll(Expression<Func<T, bool>> predicate)
        {
            return GetAll().Where(predicate);
        }

        public virtual void Save(T entity)
        {
            InvokeOnDb(() => GetCollection().Save(entity));
        }

        public void Delete(T entity)
        {
            InvokeOnDb(() => GetCollection().Remove(Query.EQ("_id", BsonValue.Create(entity.id))));
        }

        public int Count()
        {
            return (int)GetCollection().Count();
        }
    }
}
