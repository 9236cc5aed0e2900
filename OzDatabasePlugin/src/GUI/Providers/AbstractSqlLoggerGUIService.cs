/*
 * Shared GUI service logic for database extension configs of one concrete type T. Each subclass
 * supplies display texts, a guide URL and an ID prefix. Configs are read from and written to the
 * shared IDatabaseConfigStore, and each read is filtered down to T. Status images come from the
 * ITaskContainer task registered under the same ID.
 */
using System.Collections.Generic;
using System.Linq;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.Tasks;
using VeltaBex.GUI.Abstract;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using EltaTor.Templates.Notifications;

namespace OzDatabasePlugin.GUI.Providers
{
    internal abstract class AbstractSqlLoggerGUIService<T> where T : DatabaseConfig, new()
    {
        private IDatabaseConfigStore configStore;
        private ITaskContainer taskContainer;

        protected abstract string DefaultIDPrefix { get; }

        public abstract string GetDisplayName();

        public abstract string GetLongDescription();

        public abstract string GetConfigGuideUrl();
        
        protected string BasicImage
        {
            get { return Pictures.DBExtensionIcon; }
        }

        protected string EnabledImage
        {
            get { return Pictures.DBExtensionEnabledIcon; }
        }

        protected string DisabledImage
        {
            get { return Pictures.DBExtensionDisabledIcon; }
        }

        /// <summary>
        /// Both services are resolved from the ServiceLocator at construction, so they must already
        /// be registered when a subclass is created.
        /// </summary>
        protected AbstractSqlLoggerGUIService()
        {
            configStore = ServiceLocator.GetService<IDatabaseConfigStore>();
            taskContainer = ServiceLocator.GetService<ITaskContainer>();
        }

        /// <summary>
        /// Picks the lowest free name from prefix+1 up to prefix+9999. For example, with SQLLogger1
        /// and SQLLogger2 stored, the result is SQLLogger3. If all are taken, the generated unique
        /// ID is kept.
        /// </summary>
        public T GetSkeleton()
        {
            var id = UniqueIdGenerator.GenerateId();
            var currentConfigs = GetAllConfig();
            for (int i = 1; i != 10000; i++)
            {
                var nameToTest = string.Format("{0}{1}", DefaultIDPrefix, i);
                if (currentConfigs.All(p => p.ID != nameToTest))
                {
                    id = nameToTest;
                    break;
                }
            }
            return new T {ID = id};
        }

        public T Get(string id)
        {
            return configStore.Get(id) as T;
        }

        /// <summary>
        /// Configs of other types in the shared store are skipped by the as-cast, so only T
        /// instances come back.
        /// </summary>
        public List<T> GetAllConfig()
        {
            var result = new List<T>();
            var configs = configStore.GetAll();
            foreach (var config in configs)
            {
                var castedConfig = config as T;
                if (castedConfig != null)
                {
                    result.Add(castedConfig);
                }
            }

            return result;
        }

        public bool Add(T config)
        {
            return configStore.Add(config);
        }

        public bool Modify(T config)
        {
            return configStore.Modify(config);
        }

        public bool Remove(string id)
        {
            return configStore.Remove(id);
        }

        /// <summary>
        /// Returns true if at least one removal succeeded. It keeps going after a failure, and an
        /// empty array gives false.
        /// </summary>
        public bool RemoveMultiple(string[] ids)
        {
            var result = false;

            foreach (var id in ids)
            {
                result |= configStore.Remove(id);
            }

            return result;
        }

        /// <summary>
        /// The log name must match the form used by the SQL SMS and SQL GartaTor providers, so that all
        /// links share one logger naming scheme.
        /// </summary>
        public string GetLoggerName(string id)
        {
            return "Extension.OzDatabasePlugin.Connection." + id;
        }

        public string GetMainTitle()
        {
            return GetDisplayName();
        }

        public string GetBasicImage()
        {
            return Pictures.DBExtensionIcon;
        }

        /// <summary>
        /// A null ID or an unknown config gives the basic icon. A config with no task is shown as
        /// disabled. A task shows the enabled icon when connected and the error icon otherwise.
        /// </summary>
        public string GetStatusImage(string id)
        {
            if (id == null)
            {
                return GetBasicImage();
            }

            var config = Get(id);
            if (config == null)
            {
                return GetBasicImage();
            }

            ITask task = taskContainer.TaskGet(id);
            if (task == null)
            {
                return DisabledImage;   
            }

            return task.Connected ? EnabledImage : Pictures.DBExtensionEnabledErrIcon;
        }

        /// <summary>
        /// Always an empty list; no notifications are produced.
        /// </summary>
        public List<NotificationEntry> GetNotifications(string id)
        {
            return new List<NotificationEntry>();
        }
    }
}
