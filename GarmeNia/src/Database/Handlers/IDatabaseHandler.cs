using log4net;
using System;
using System.ComponentModel.Composition;
using System.Data.Common;

namespace GarmeNia.Database.Handlers
{
    public interface IDatabaseHandler: IDisposable
    {
        /// <summary>
        /// Runs statements queued through AddNonQuery.
        /// </summary>
        void ExecutePendingNonQueries();

        /// <summary>
        /// Activates the SQLQuerier to allow querry queueing into the pool.
        /// </summary>
        void Activate();

        /// <summary>
        /// Deactivates the SQLQuerier. It is disconnected and the querries are not queued into the pool.
        /// </summary>
        void Deactivate();
        
        /// <summary>
        /// True, if it has been connected to the database, false if not.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// The returned reader is IDisposable, and the caller disposes it.
        /// </summary>
        DbDataReader GetQueryReader(ParametrizedQuery query);

        DbDataReader GetQueryReader(string sqlQuery);

        /// <summary>
        /// Per Deactivate's doc, queries added while deactivated are not queued.
        /// </summary>
        void AddNonQuery(ParametrizedQuery query);

        void AddNonQuery(string sqlQuery);
    }
}
