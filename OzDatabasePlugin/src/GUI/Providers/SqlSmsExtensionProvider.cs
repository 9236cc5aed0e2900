/*
 * Extension provider and GUI service for SQL SMS configs, exposed over WCF as ISqlSMSGUIService.
 * Unlike the other database GUI services, it derives from BaseExtensionProvider over the untyped
 * DatabaseConfig store. It bridges the typed SMSDatabaseConfig interface members to those base
 * members through casts. Display texts, icons and category placement are fixed overrides. Status
 * comes from the ITaskContainer task registered under the config ID.
 */
using System.Collections.Generic;
using System.Linq;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.Controllers;
using OzDatabasePlugin.Tasks;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using GarmeNia.WCF;
using EltaTor;
using ServiceLocator = GarmeNia.ServiceLocator.ServiceLocator;

namespace OzDatabasePlugin.GUI.Providers
{
    [WCFService(typeof(SqlSmsExtensionProvider), typeof(ISqlSMSGUIService))]
    internal class SqlSmsExtensionProvider : BaseExtensionProvider<IDatabaseConfigStore, DatabaseConfig>,
                                             ISqlSMSGUIService
    {
        public const string TypeNameConst = "SQLSMS";

        /// <summary>
        /// Resolved in the constructor and used only by GetExtensionStatus to find the running task
        /// for an ID.
        /// </summary>
        private ITaskContainer taskContainer;

        public SqlSmsExtensionProvider()
        {
            taskContainer = ServiceLocator.GetService<ITaskContainer>();
        }

        public override string DisplayName
        {
            get { return "SQL SMS"; }
        }

        public override string ShortDescription
        {
            get { return LongDescription; }
        }

        public override string LongDescription
        {
            get
            {
                return
                    "Insert a message into the outbox table to send, and check the contents of the inbox table to receive SMS. When you send an SMS this way, Ozeki Phone System XE will update the outbox table after the message has been sent, to store the delivery state, and the delivery time.";
            }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.pbx-guides.example/voip-how-to-setup-sql-sms-1415.html"; }
        }

        public override string CategoryIcon
        {
            get { return Pictures.DBExtensionIcon; }
        }

        public override string EnabledIcon
        {
            get { return Pictures.DBExtensionEnabledIcon; }
        }

        public override string DisabledIcon
        {
            get { return Pictures.DBExtensionDisabledIcon; }
        }

        public override string DisconnectedIcon
        {
            get { return Pictures.DBExtensionEnabledErrIcon; }
        }

        protected override string DetailsControllerName
        {
            get { return SqlSmsDetailsController.Name; }
        }

        public override string TypeName
        {
            get { return TypeNameConst; }
        }

        /// <summary>
        /// Walks the shared store and keeps only SMSDatabaseConfig instances. Configs of other
        /// types stored there, such as logger or reporter configs, are left out. The typed
        /// GetAllConfig further down depends on this filter.
        /// </summary>
        public override List<DatabaseConfig> GetAllConfig()
        {
            List<DatabaseConfig> result = new List<DatabaseConfig>();
            var configs = configStore.GetAll();
            foreach (var config in configs)
            {
                var castedConfig = config as SMSDatabaseConfig;
                if (castedConfig != null)
                {
                    result.Add(castedConfig);
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same prefix as AbstractSqlLoggerGUIService.GetLoggerName, so every database
        /// extension logs under one naming scheme.
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.OzDatabasePlugin.Connection." + id;
        }

        public override ExtensionType ExtensionType
        {
            get
            {
                return ExtensionType.Other;
            }
        }

        public override string CategoryName
        {
            get { return "PBX Services"; }
        }

        /// <summary>
        /// Item order and category order are both fixed at 1 inside the "PBX Services" category.
        /// </summary>
        public override int CategoryItemOrder
        {
            get { return 1; }
        }

        public override int CategoryOrder
        {
            get { return 1; }
        }

        /// <summary>
        /// Status, in order: no config gives NotFound, no task gives Disabled, and a task gives
        /// Enabled or Disconnected depending on task.Connected.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var config = configStore.Get(id);
            if (config == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);
            }

            ITask task = taskContainer.TaskGet(id);
            if (task == null)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, "Disabled");
            }

            // The status text is "Connected" or "Disconnected", following task.Connected.
            return task.Connected ? new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, "Connected") : new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, "Disconnected");
        }
        
        /// <summary>
        /// Explicit interface member. It returns null when the ID belongs to a config that is not
        /// an SMSDatabaseConfig.
        /// </summary>
        SMSDatabaseConfig IEntityConfigGUIService<SMSDatabaseConfig>.Get(string name)
        {
            return Get(name) as SMSDatabaseConfig;
        }

        /// <summary>
        /// Forces Enabled to true before storing, so a newly added SMS config always starts
        /// enabled. Modify leaves the flag as given.
        /// </summary>
        public bool Add(SMSDatabaseConfig config)
        {
            config.Enabled = true;
            return Add((DatabaseConfig)config);
        }

        public bool Modify(SMSDatabaseConfig config)
        {
            return Modify((DatabaseConfig)config);
        }

        /// <summary>
        /// Hides the base GetSkeleton. It takes only the ID the base proposes and wraps it in a
        /// fresh SMSDatabaseConfig, so other base skeleton values are not carried over.
        /// </summary>
        public new SMSDatabaseConfig GetSkeleton()
        {
            var result = base.GetSkeleton();
            return new SMSDatabaseConfig {ID = result.ID};
        }

        /// <summary>
        /// The Cast cannot fail, because GetAllConfig above has already filtered the list down to
        /// SMSDatabaseConfig items.
        /// </summary>
        List<SMSDatabaseConfig> IEntityConfigGUIService<SMSDatabaseConfig>.GetAllConfig()
        {
            return GetAllConfig().Cast<SMSDatabaseConfig>().ToList();
        }
    }
}
