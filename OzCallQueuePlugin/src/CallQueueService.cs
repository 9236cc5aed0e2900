/*
 * Runs as an exported core service that keeps one CallQueueExtension for each enabled call queue
 * config and registers it in the PBX extension container. Start builds extensions for the enabled
 * stored configs and then subscribes to the store's add, remove and modify events, so later edits
 * are applied live. Stop detaches those handlers before removing the extension for each stored
 * config. Running extensions are also kept in a local list, and removal and modify handling find
 * them there by ID.
 */
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.CallQueues;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.Settings;
using GarmeNia.ServiceLocator;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using OzCallQueuePlugin.Log;

namespace OzCallQueuePlugin
{
    [Export(typeof(ICoreService))]
    public class CallQueueService : ICoreService
    {
        private readonly IExtensionContainer extensionContainer;
        private readonly ILog logger;

        private readonly ICallQueueConfigStore callQueueConfigStore;

         /// <summary>
         /// Lookup list of the extensions this service created, searched by ExtensionID; it is kept
         /// next to the container registration.
         /// </summary>
         private readonly ConcurrentList<ICallQueueExtension> callQueueExtensions;

        public CallQueueService()
        {
            this.logger = LogManager.GetLogger("OzCallQueuePlugin.CallQueueService");

            // Log codes are registered before the first LogWithCode call below uses them.
            LogMessageSource.RegisterLogCodes();
            this.logger.LogWithCode(LogCodes.InfoServiceIntializing, "CallQueue");

            this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            this.callQueueConfigStore = ServiceLocator.GetService<ICallQueueConfigStore>();
            this.callQueueExtensions = new ConcurrentList<ICallQueueExtension>();

            this.logger.LogWithCode(LogCodes.InfoServiceIntialized, "CallQueue");
        }


        #region ICoreService Members

        public void Start()
        {
            this.logger.LogWithCode(LogCodes.InfoServiceStarting, "CallQueue");

            // Disabled configs get no extension now; enabling one later arrives as a modify event,
            // which adds it.
            foreach (var item in callQueueConfigStore.GetAll())
            {
                if (item.Enabled)
                {
                    this.AddCallQueue(item);
                }
            }

            // Subscribed after the initial load, so store changes from here on are mirrored into
            // running extensions.
            this.callQueueConfigStore.CollectionItemAdded += callQueueConfigStore_CallQueueConfigAdded;
            this.callQueueConfigStore.CollectionItemRemoved += callQueueConfigStore_CallQueueConfigRemoved;
            this.callQueueConfigStore.CollectionItemModified += callQueueConfigStore_CallQueueModified;

            this.logger.LogWithCode(LogCodes.InfoServiceStarted, "CallQueue");
        }

        public void Stop()
        {
            this.logger.LogWithCode(LogCodes.InfoServiceStopping, "CallQueue");

            // Handlers are detached first, so after Stop no store event adds or updates an
            // extension.
            this.callQueueConfigStore.CollectionItemAdded -= callQueueConfigStore_CallQueueConfigAdded;
            this.callQueueConfigStore.CollectionItemRemoved -= callQueueConfigStore_CallQueueConfigRemoved;
            this.callQueueConfigStore.CollectionItemModified -= callQueueConfigStore_CallQueueModified;

            // Removal follows the store's current contents; IDs without a running extension are
            // skipped by RemoveCallQueue.
            foreach (var item in callQueueConfigStore.GetAll())
            {
                RemoveCallQueue(item);
            }

            this.logger.LogWithCode(LogCodes.InfoServiceStopped, "CallQueue");
        }


        private void callQueueConfigStore_CallQueueConfigRemoved(object sender, CallQueueConfig e)
        {
            // Removal goes by ID; a config that never had an extension, such as a disabled one,
            // leaves nothing to do.
            RemoveCallQueue(e);
        }

        private void callQueueConfigStore_CallQueueConfigAdded(object sender, CallQueueConfig e)
        {
            // Disabled configs added to the store stay without an extension.
            if (e.Enabled)
            {
                AddCallQueue(e);
            }
        }
        /// <summary>
        /// A disabled config removes any running extension for the ID. Otherwise, with no running
        /// extension for the ID, one is created from the new config, else the existing one is
        /// updated in place.
        /// </summary>
        private void callQueueConfigStore_CallQueueModified(object sender, ConfigurationChangedEventArgs<CallQueueConfig> e)
        {
            CallQueueConfig config = e.NewConfig;
            if (!config.Enabled)
            {
                RemoveCallQueue(config);
                return;
            }
            ICallQueueExtension ext = GetCallQueue(config.ID);
            if (ext == null)
            {
                AddCallQueue(config);
                return;
            }

            ext.Modify(config);
        }
        #endregion

        /// <summary>
        /// Logs ID, members and strategy, e.g. members "101" and "102" log as "101, 102". The
        /// extension is then registered in the container and recorded locally.
        /// </summary>
        private void AddCallQueue(CallQueueConfig callQueueConfig)
        {
            this.logger.LogWithCode(
                LogCodes.InfoAddCallQueue, 
                callQueueConfig.ID, 
                string.Join(", ", callQueueConfig.Members.ToArray()), 
                callQueueConfig.RingingStrategy);

            var callQueue = new CallQueueExtension(callQueueConfig);
            this.extensionContainer.TryAddExtension(callQueue);
            this.callQueueExtensions.Add(callQueue);
        }

        /// <summary>
        /// Unregisters from the container and drops the local entry; with no extension for the ID
        /// it does nothing.
        /// </summary>
        private void RemoveCallQueue(CallQueueConfig callQueueConfig)
        {
            var callQueue = GetCallQueue(callQueueConfig.ID);
            if (callQueue != null)
            {
                this.extensionContainer.TryRemoveExtension(callQueue);
                this.callQueueExtensions.TryRemove(callQueue);
            }
        }

        private ICallQueueExtension GetCallQueue(string name)
        {
            // Exact string match on ExtensionID; returns null when no running extension has that
            // ID.
            return callQueueExtensions.FirstOrDefault(ext => ext.ExtensionID == name);
        }

    }
}
