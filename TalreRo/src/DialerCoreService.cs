/*
 * Keeps one running DialerExtension per stored dialer config and registers each with the PBX
 * extension container. Start builds extensions for every config already in the store and then
 * subscribes to the store's add, remove and modify events, so later changes are mirrored. Stop
 * kills and removes every extension and then unsubscribes. The container, the store and the list
 * of live extensions are shared by all handlers, and an extension is matched to its config only
 * through ExtensionID, which AddDialer sets from the config's ID.
 */
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using TalreRo.Config;
using TalreRo.Log;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;

namespace TalreRo
{
    [Export(typeof(ICoreService))]
    class DialerCoreService : ICoreService
    {
        private ILog _logger;

        private IExtensionContainer _extensionContainer;
        private IDialerConfigStore _dialerConfigStore;

        /// <summary>
        /// Handlers look up the extensions for a config here by ExtensionID.
        /// </summary>
        private ConcurrentList<DialerExtension> _dialerExtensions;

        public DialerCoreService()
        {
            _logger = LogManager.GetLogger("DialerService");
            // Log codes are registered before the first coded entry below is written.
            LogMessageSource.RegisterLogCodes();
            _logger.LogWithCode(LogCodes.DialerServiceInitializing);

            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _dialerConfigStore = ServiceLocator.GetService<IDialerConfigStore>();

            _dialerExtensions = new ConcurrentList<DialerExtension>();

            _logger.LogWithCode(LogCodes.DialerServiceInitialized);
        }

        public void Start()
        {
            _logger.LogWithCode(LogCodes.DialerServiceStarting);

            // Existing configs are loaded before the handlers are attached, and an event raised
            // before the subscription is not delivered to this service.
            InitializeDialerExtensions();
            _dialerConfigStore.CollectionItemAdded += DialerConfigStoreOnCollectionItemAdded;
            _dialerConfigStore.CollectionItemRemoved += DialerConfigStoreOnCollectionItemRemoved;
            _dialerConfigStore.CollectionItemModified += DialerConfigStoreOnCollectionItemModified;

            _logger.LogWithCode(LogCodes.DialerServiceStarted);
        }

        public void Stop()
        {
            _logger.LogWithCode(LogCodes.DialerServiceStopping);

            // Extensions are killed here and removed from the container and from the list.
            StopDialerExtensions();

            _dialerConfigStore.CollectionItemAdded -= DialerConfigStoreOnCollectionItemAdded;
            _dialerConfigStore.CollectionItemRemoved -= DialerConfigStoreOnCollectionItemRemoved;
            _dialerConfigStore.CollectionItemModified -= DialerConfigStoreOnCollectionItemModified;

            _logger.LogWithCode(LogCodes.DialerServiceStopped);
        }

        private void DialerConfigStoreOnCollectionItemModified(object sender, GarmeNia.Settings.ConfigurationChangedEventArgs<DialerConfig> e)
        {
            var newConfig = e.NewConfig;
            // A modified config with no matching extension is treated as new and gets one;
            // otherwise every match is reconfigured in place through Modify, which only passes the
            // config on to its job scheduler.
            var extensions = _dialerExtensions.Where(ext => ext.ExtensionID == newConfig.ID);

            if (!extensions.Any())
            {
                AddDialer(newConfig);
                return;
            }

            foreach (var extension in extensions)
            {
                extension.Modify(newConfig);
                _logger.LogWithCode(LogCodes.DialerServiceExtensionModified, extension.ExtensionID);
            }
        }
        private void DialerConfigStoreOnCollectionItemRemoved(object sender, DialerConfig dialerConfig)
        {
            var extensions = _dialerExtensions.Where(ext => ext.ExtensionID == dialerConfig.ID);

            // Each matching extension is killed, then taken out of the container and the list; a
            // failure is logged and the loop goes on to the next match.
            foreach (var extension in extensions)
            {
                try
                {
                    extension.Killed();

                    _extensionContainer.TryRemoveExtension(extension);
                    _dialerExtensions.TryRemove(extension);
                }
                catch (System.Exception ex)
                {
                    _logger.LogWithCode(LogCodes.DialerServiceErrorWhileRemoving, ex.Message);
                }
            }
        }
        private void DialerConfigStoreOnCollectionItemAdded(object sender, DialerConfig dialerConfig)
        {
            AddDialer(dialerConfig);
        }

        private void InitializeDialerExtensions()
        {
            var dialers = _dialerConfigStore.GetAll();

            foreach (var dialer in dialers)
            {
                AddDialer(dialer);
            }
        }

        private void StopDialerExtensions()
        {
            // ToList takes a copy, so TryRemove inside the loop does not change the sequence being
            // enumerated.
            foreach(var dialerExtension in _dialerExtensions.ToList())
            {
                dialerExtension.Killed();
                _extensionContainer.TryRemoveExtension(dialerExtension);
                _dialerExtensions.TryRemove(dialerExtension);
            }
        }

        private void AddDialer(DialerConfig dialer)
        {
            try
            {
                // The DialerExtension constructor already starts its job scheduler; the extension
                // joins the list only if adding it to the container does not throw, and any
                // exception is logged by its message.
                DialerExtension extension = new DialerExtension(dialer.ID, dialer);
                _extensionContainer.TryAddExtension(extension);
                
                _dialerExtensions.Add(extension);
            }
            catch (System.Exception ex)
            {
                _logger.LogWithCode(LogCodes.DialerServiceErrorWhileAdding, ex.Message);
            }
        }
    }
}
