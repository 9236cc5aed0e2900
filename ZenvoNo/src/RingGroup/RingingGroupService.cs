/*
 * Keeps one live ring-group extension in the extension container for each enabled ring-group
 * config, and keeps the stored configs in step with the extensions that exist. The constructor
 * resolves the shared services and listens for extension removal. Start registers every enabled
 * config and only then subscribes to the store's add, remove and modify events. Stop unsubscribes
 * first, then removes the extension for every stored config. Each created extension is also kept
 * in a concurrent list and found again by matching its ExtensionID to the config ID, so modify and
 * remove work only on extensions this service created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.RingGroup;
using VeltaBex.GUI.Extension;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace ZenvoNo.RingGroup
{
    using Log = VeltaBex.Log;

    public class RingingGroupService
    {
        private IExtensionContainer extensionContainer;
        private ILog logger;
        private IRingGroupConfigStore groupConfigStore;
        /// <summary>
        /// Extensions created by this service; it is the only place GetRingingGroup looks, so an
        /// extension missing here cannot be modified or removed.
        /// </summary>
        ConcurrentList<IRingingGroupExtension> ringingGroupExtensions;

        public RingingGroupService()
        {
            logger = LogManager.GetLogger("RingGroupService");
            logger.LogWithCode(Log.PBXLogCodes.CREATING_SERVICE, "RingingGroup");
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            groupConfigStore = ServiceLocator.GetService<IRingGroupConfigStore>();
            ringingGroupExtensions = new ConcurrentList<IRingingGroupExtension>();

            var extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            // Subscribed in the constructor rather than in Start, so member cleanup also runs
            // while the service is stopped.
            extensionProviderManager.ExtensionRemoved += extensionProviderManager_ExtensionRemoved;
            logger.LogWithCode(Log.PBXLogCodes.SERVICE_CREATED, "RingingGroup");
        }

        void extensionProviderManager_ExtensionRemoved(object sender, VoIPEventArgs<string> e)
        {
            // Finds every group whose member list holds the removed extension's ID. For example,
            // removing "101" from a group with members 100, 101 and 102 leaves 100 and 102, and
            // that group is written back through Modify.
            IEnumerable<RingingGroupConfig> groups = groupConfigStore.GetAll().Where(x => x.Members.Contains(e.Item));
            foreach (RingingGroupConfig group in groups)
            {
                group.Members.Remove(e.Item);
                groupConfigStore.Modify(group);
            }
        }

        public void Start()
        {
            logger.LogWithCode(Log.PBXLogCodes.STARTING_SERVICE, "RingingGroup");
            foreach (RingingGroupConfig ringingGroupConfig in groupConfigStore.GetAll())
            {
                if (ringingGroupConfig.Enabled)
                {
                    AddRingingGroup(ringingGroupConfig);
                }
            }
            // Handlers are attached after the initial load, so the loop above does not also
            // receive add events for the same configs.
            groupConfigStore.CollectionItemAdded += groupConfigStore_RingingGroupConfigAdded;
            groupConfigStore.CollectionItemRemoved += groupConfigStore_RingingGroupConfigRemoved;
            groupConfigStore.CollectionItemModified += groupConfigStore_RingGroupConfigModified;
            logger.LogWithCode(Log.PBXLogCodes.SERVICE_STARTED, "RingingGroup");
        }

        public void Stop()
        {
            logger.LogWithCode(Log.PBXLogCodes.STOPPING_SERVICE, "RingingGroup");
            groupConfigStore.CollectionItemAdded -= groupConfigStore_RingingGroupConfigAdded;
            groupConfigStore.CollectionItemRemoved -= groupConfigStore_RingingGroupConfigRemoved;
            groupConfigStore.CollectionItemModified -= groupConfigStore_RingGroupConfigModified;
            // Runs for disabled configs too; RemoveRingingGroup does nothing for IDs that have no
            // tracked extension.
            foreach (RingingGroupConfig ringingGroupConfig in groupConfigStore.GetAll())
            {
                RemoveRingingGroup(ringingGroupConfig);
            }
            logger.LogWithCode(Log.PBXLogCodes.SERVICE_STOPPED, "RingingGroup");
        }

        private void groupConfigStore_RingingGroupConfigRemoved(object sender, RingingGroupConfig e)
        {
            RemoveRingingGroup(e);
        }

        private void groupConfigStore_RingingGroupConfigAdded(object sender, RingingGroupConfig e)
        {
            if (e.Enabled)
            {
                AddRingingGroup(e);
            }
        }

        private void groupConfigStore_RingGroupConfigModified(object sender, ConfigurationChangedEventArgs<RingingGroupConfig> e)
        {
            // If the group is not tracked, it is created from the new config. Otherwise the
            // existing extension is updated in place and is not recreated.
            RingingGroupConfig config = e.NewConfig;
            IRingingGroupExtension ringingGroupConfig = GetRingingGroup(config.ID);
            if (ringingGroupConfig == null)
            {
                AddRingingGroup(config);
            }
            else
            {
                ringingGroupConfig.Modify(config);
                logger.LogWithCode(Log.PBXLogCodes.RING_GROUP_CONFIG_UPDATED, config.ID);
            }
        }

        void AddRingingGroup(RingingGroupConfig ringingGroupConfig)
        {
            logger.LogWithCode(Log.PBXLogCodes.ADDING_RING_GROUP_EXTENSIONS, ringingGroupConfig.ID, string.Join(", ", ringingGroupConfig.Members), ringingGroupConfig.RingingStrategy);
            RingingGroupExtension ringingGroupExtension = new RingingGroupExtension(ringingGroupConfig);
            // The extension goes into the tracking list whatever TryAddExtension returns, so later
            // lookups by ID still find it.
            extensionContainer.TryAddExtension(ringingGroupExtension);
            ringingGroupExtensions.Add(ringingGroupExtension);
        }

        void RemoveRingingGroup(RingingGroupConfig ringingGroupConfig)
        {
            IRingingGroupExtension extension = GetRingingGroup(ringingGroupConfig.ID);
            // If no tracked extension has this ID, nothing is removed from the container or the
            // list.
            if (extension != null)
            {
                extensionContainer.TryRemoveExtension(extension);
                ringingGroupExtensions.TryRemove(extension);
            }
        }

        private IRingingGroupExtension GetRingingGroup(string name)
        {
            // Uses exact string equality between the ExtensionID and the config ID, takes the
            // first match, and returns null when none matches.
            return ringingGroupExtensions.FirstOrDefault(ext => ext.ExtensionID == name);
        }
    }
}
