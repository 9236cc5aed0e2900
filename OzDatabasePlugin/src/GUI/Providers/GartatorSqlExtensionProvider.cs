/*
 * Exposes SQL GartaTor database links to the GUI as a WCF service. Configs live in the shared
 * configStore alongside other link types, and this provider narrows them to GartatorDatabaseConfig
 * when listing, fetching and creating them. The typed Add, Modify, Get and GetSkeleton wrap the
 * base's DatabaseConfig operations. Status is worked out by looking up, in the task container
 * fetched at construction, the task whose ID equals the config ID.
 */
using System.Collections.Generic;
using System.Linq;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.Tasks;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor;

namespace OzDatabasePlugin.GUI.Providers
{
    /// <summary>
    /// Exposes SQL GartaTor links over WCF, using the shared DatabaseConfig store narrowed to
    /// GartatorDatabaseConfig.
    /// </summary>
    [WCFService(typeof(GartatorSqlExtensionProvider), typeof(IGartatorSqlGUIService))]
    internal class GartatorSqlExtensionProvider : BaseExtensionProvider<IDatabaseConfigStore, DatabaseConfig>, 
                                              IGartatorSqlGUIService
    {
        public const string TypeNameConst = "SQLGartaTor";

        /// <summary>
        /// Set once in the constructor from the service locator and only read by
        /// GetExtensionStatus.
        /// </summary>
        private ITaskContainer taskContainer;

        public GartatorSqlExtensionProvider()
        {
            taskContainer = ServiceLocator.GetService<ITaskContainer>();
        }

        public override string DisplayName
        {
            get { return "SQL GartaTor"; }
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
                    "Insert a list of telephone numbers and an GARTATOR script into your database to make calls automatically. " +
                    "To process incoming call the PBX will execute an SQL select to find the apprpriate GARTATOR script, it will serve the call and store the results.";
            }
        }

        public override string ConfigGuideURL
        {
            get { return " http://www.pbx-guides.example/voip-how-to-setup-sql-gartator-1416.html"; }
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
            // A plain literal, where the SQL SMS provider reads its controller's Name constant, so
            // renaming the GartaTor details controller does not update this value.
            get { return "GartatorSql"; }
        }

        public override string TypeName
        {
            get { return TypeNameConst; }
        }
        
        /// <summary>
        /// A direct cast: it throws InvalidCastException if the ID belongs to a non-GartaTor config,
        /// unlike the SMS provider, which returns null.
        /// </summary>
        public new GartatorDatabaseConfig Get(string name)
        {
            return (GartatorDatabaseConfig)base.Get(name);
        }

        public override List<DatabaseConfig> GetAllConfig()
        {
            List<DatabaseConfig> result = new List<DatabaseConfig>();
            // The store holds every link type; the "as" test below drops SMS and other configs,
            // and an empty store yields an empty list.
            var configs = configStore.GetAll();
            foreach (var config in configs)
            {
                var castedConfig = config as GartatorDatabaseConfig;
                if (castedConfig != null)
                {
                    result.Add(castedConfig);
                }
            }

            return result;
        }

        public override string GetLoggerName(string id)
        {
            // Same prefix as the SQL SMS provider and the shared logger service, so every link
            // logs under one naming scheme keyed by its ID.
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
        /// Sorted after SQL SMS (order 1) within the "PBX Services" category.
        /// </summary>
        public override int CategoryItemOrder
        {
            get { return 2; }
        }

        public override int CategoryOrder
        {
            // Same CategoryOrder and CategoryName as the SQL SMS provider, so CategoryItemOrder
            // decides which of the two comes first.
            get { return 1; }
        }

        /// <summary>
        /// Status, in order: no config gives NotFound, no task gives Disabled, and a task gives
        /// Enabled or Disconnected depending on task.Connected.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            // The store lookup is not narrowed to GartaTor configs, so any config with this ID
            // passes the NotFound check and gets a task-based status.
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

            return task.Connected ? new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, "Connected") : new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected,"Disconnected");
        }

        /// <summary>
        /// Newly added links are always stored enabled, whatever the submitted value was.
        /// </summary>
        public bool Add(GartatorDatabaseConfig config)
        {
            config.Enabled = true;
            // The cast makes the call bind to the base DatabaseConfig overload; without it the
            // call would resolve back to this method and recurse.
            return Add((DatabaseConfig)config);
        }

        public bool Modify(GartatorDatabaseConfig config)
        {
            // As in Add, the cast selects the base overload instead of this one.
            return Modify((DatabaseConfig)config);
        }

        /// <summary>
        /// Only the generated ID is copied into a fresh GartaTor config.
        /// </summary>
        public new GartatorDatabaseConfig GetSkeleton()
        {
            var result = base.GetSkeleton();
            return new GartatorDatabaseConfig { ID = result.ID };
        }

        List<GartatorDatabaseConfig> IEntityConfigGUIService<GartatorDatabaseConfig>.GetAllConfig()
        {
            // The Cast cannot throw, because GetAllConfig adds only items that passed the
            // GartatorDatabaseConfig type test.
            return GetAllConfig().Cast<GartatorDatabaseConfig>().ToList();
        }
    }
}
