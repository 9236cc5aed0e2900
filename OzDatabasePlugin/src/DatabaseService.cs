/*
 * Runs one database task for each enabled database connection setting, and keeps the running tasks
 * in step with the setting store. The constructor resolves the config store, the WCF service
 * manager and the shared task container. Start registers the GUI service, builds a task for each
 * stored config and then subscribes to the store's add, modify and remove events. Stop detaches
 * those three handlers. Each task is removed from the container by the ID of its config.
 */
using System;
using System.Collections.Generic;
using GarmeNia;
using GarmeNia.ServiceLocator;
using System.ComponentModel.Composition;
using log4net;
using GarmeNia.WCF;
using OzDatabasePlugin.Log;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.Tasks;
using GarmeNia.Settings;
using OzDatabasePlugin.GUI;

namespace OzDatabasePlugin
{
    /// <summary>
    /// Exported through MEF as a core service, so the host creates it and calls Start and Stop.
    /// </summary>
    [Export(typeof(ICoreService))]
    class DatabaseService : ICoreService
    {
        private ILog logger;
        private IDatabaseConfigStore dbconfigStore;
        private IWCFServiceManager serviceManager;
        private ITaskContainer taskContainer;

        #region Constructor
        /// <summary>
        /// Log codes are registered before the first LogWithCode call, so the initializing and
        /// initialized messages can use them.
        /// </summary>
        public DatabaseService()
        {
            logger = LogManager.GetLogger("OzDatabasePlugin.DatabaseService");
            LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(LogCodes.InfoServiceIntializing);

            dbconfigStore = ServiceLocator.GetService<IDatabaseConfigStore>();
            serviceManager = ServiceLocator.GetService<IWCFServiceManager>();
            taskContainer = ServiceLocator.GetService<ITaskContainer>();

            logger.LogWithCode(LogCodes.InfoServiceIntialized);
        }
        #endregion

        #region ICoreService Members
        public void Start()
        {
            logger.LogWithCode(LogCodes.InfoSqlStarting);

            // A failure here is logged and swallowed, so the database tasks below still start.
            RegisterGUIService();

            // Existing configs are loaded before the change events are subscribed. A config added
            // between the two steps would raise no event here.
            foreach (DatabaseConfig config in dbconfigStore.GetAll())
            {
                AddDatabaseTask(config);
            }

            dbconfigStore.CollectionItemAdded += dbconfigStore_CollectionItemAdded;
            dbconfigStore.CollectionItemModified += dbconfigStore_CollectionItemModified;
            dbconfigStore.CollectionItemRemoved += dbconfigStore_CollectionItemRemoved;

            logger.LogWithCode(LogCodes.InfoSqlStarted);
        }

        public void Stop()
        {
            logger.LogWithCode(LogCodes.InfoSqlStopping);

            dbconfigStore.CollectionItemAdded -= dbconfigStore_CollectionItemAdded;
            dbconfigStore.CollectionItemModified -= dbconfigStore_CollectionItemModified;
            dbconfigStore.CollectionItemRemoved -= dbconfigStore_CollectionItemRemoved;

            logger.LogWithCode(LogCodes.InfoSqlStopped);
        }
        #endregion

        void dbconfigStore_CollectionItemRemoved(object sender, DatabaseConfig e)
        {
            RemoveDatabaseTask(e);
        }

        /// <summary>
        /// A modification is handled as a full replacement. The old task is stopped and dropped by
        /// the old config's ID, and a new task is built from the new config, which may now be
        /// disabled or of another kind.
        /// </summary>
        void dbconfigStore_CollectionItemModified(object sender, ConfigurationChangedEventArgs<DatabaseConfig> e)
        {
            RemoveDatabaseTask(e.OldConfig);

            AddDatabaseTask(e.NewConfig);
        }

        void dbconfigStore_CollectionItemAdded(object sender, DatabaseConfig e)
        {
            AddDatabaseTask(e);
        }

        private void RegisterGUIService()
        {
            try
            {
                serviceManager.RegisterService(new ServiceInfo(typeof(SqlCommonGuiService), 
                                                       typeof(ISqlCommonGuiService), true));
            }
            catch (Exception ex)
            {
                logger.LogWithCode(LogCodes.ErrorAtGUISericeRegistration, ex.Message);
            }
        }

        /// <summary>
        /// Picks the task class from the runtime type of the config. A disabled config only logs a
        /// debug line. A config matching none of the six types leaves the task null, so nothing is
        /// added or started.
        /// </summary>
        private void AddDatabaseTask(DatabaseConfig dbConfig)
        {
            ITask task = null;
            if (!dbConfig.Enabled)
            {
                logger.LogWithCode(LogCodes.DebugDbExtensionDisabled, dbConfig.Task.ToString());
                return;
            }
            if (dbConfig is AuthDatabaseConfig)
                task = new DbAuthenticator((dbConfig as AuthDatabaseConfig));
            else if (dbConfig is ReportDatabaseConfig)
                task = new DbReporter(dbConfig as ReportDatabaseConfig);
            else if (dbConfig is MessageReportDatabaseConfig)
                task = new DbMessageReporter(dbConfig as MessageReportDatabaseConfig);
            else if (dbConfig is LoggerDatabaseConfig)
                task = new DbAppender(dbConfig as LoggerDatabaseConfig);
            else if (dbConfig is SMSDatabaseConfig)
                task = new DbSmsApi(dbConfig as SMSDatabaseConfig);
            else if (dbConfig is GartatorDatabaseConfig)
                task = new DbGartatorApi(dbConfig as GartatorDatabaseConfig);


            // The task is started only when the container accepts it. If TryAdd returns false, the
            // new task is never started.
            if (task != null && taskContainer.TryAdd(task))
            {
                logger.LogWithCode(LogCodes.DebugDbExtensionActivated, dbConfig.Task.ToString());
                task.Start();
            }

        }

        /// <summary>
        /// Stops the task only if the container held one under this ID. An unknown or disabled
        /// config is ignored.
        /// </summary>
        private void RemoveDatabaseTask(DatabaseConfig dbInfo)
        {
            ITask task;
            if (taskContainer.TryRemove(dbInfo.ID, out task))
            {
                task.Stop();
            }
        }
    }
}
