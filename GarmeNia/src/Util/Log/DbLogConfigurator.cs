using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using GarmeNia.Util.Log4Net;

namespace GarmeNia.Util.Log
{
    /// <summary>
    /// Log codes kept out of the database log; handed to every MongoDbAppender configured.
    /// </summary>
    [Export(typeof(IDbLogConfigurator))]
    public class DbLogConfigurator : IDbLogConfigurator
    {
        private readonly ConcurrentDictionary<int, bool> excluded = new ConcurrentDictionary<int, bool>();

        public DbLogConfigurator()
        {
            foreach (var appender in LogManager.GetRepository().GetAppenders().OfType<MongoDbAppender>())
                appender.SetDbLogConfigurator(this);
        }

        public IEnumerable<int> ExcludedLogCodes
        {
            get { return excluded.Keys; }
        }

        public void AddExcludedLogCode(int logCode)
        {
            excluded[logCode] = true;
        }
    }
}
