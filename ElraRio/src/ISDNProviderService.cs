/*
 * Keeps the PBX's set of ISDN provider extensions in step with the provider configuration store.
 * Start builds an extension for each enabled config and then follows the store's add, remove and
 * modify events; Stop closes the extensions and detaches those handlers. An hourly timer rebuilds
 * each idle, enabled provider with reinitialization on, which is where a provider's controller
 * gets checked. Removal closes the client connection, removes the extension from the container,
 * then drops it from isdnProviders; adding registers with the container before the list.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Timers;
using log4net;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using ElraRio.Log;
using VeltaBex.Config.ISDN;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace ElraRio
{
    [Export(typeof(ICoreService))]
    public class ISDNProviderService : ICoreService
    {
        private ILog logger;
        private IISDNProviderConfigStore providerConfigStore;
        private IExtensionContainer extensionContainer;
        private Timer isdnReinitializeTimer;
        private ICallManager callManager;
        /// <summary>
        /// Local record of the extensions this service created, searched by ExtensionID when config
        /// changes or the timer fires.
        /// </summary>
        private ConcurrentList<ISDNProviderExtension> isdnProviders = new ConcurrentList<ISDNProviderExtension>();

        public ISDNProviderService()
        {
            logger = LogManager.GetLogger("ISDNProviderService");
            LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(LogCodes.InfoServiceIntializing);

            providerConfigStore = ServiceLocator.GetService<IISDNProviderConfigStore>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            callManager = ServiceLocator.GetService<ICallManager>();

            // 3600000 ms is one hour; as a System.Timers.Timer it fires repeatedly on a
            // thread-pool thread, but only once Start has run.
            isdnReinitializeTimer = new Timer(3600000);
            isdnReinitializeTimer.Elapsed += IsdnReinitializeTimerOnElapsed;

            logger.LogWithCode(LogCodes.InfoServiceIntialized);
        }

        public void Start()
        {
            logger.LogWithCode(LogCodes.InfoServiceStarting);
            isdnReinitializeTimer.Start();
            // Clearing first means a second Start does not carry over entries from an earlier run
            // before rebuilding from the store.
            isdnProviders.Clear();
            InitializeISDNProviders();

            providerConfigStore.CollectionItemAdded += ISDNProviderConfigAdded;
            providerConfigStore.CollectionItemRemoved += ISDNProviderConfigRemoved;
            providerConfigStore.CollectionItemModified += ISDNProviderConfigModified;
            logger.LogWithCode(LogCodes.InfoServiceStarted);
        }

        public void Stop()
        {
            logger.LogWithCode(LogCodes.InfoServiceStopping);
            isdnReinitializeTimer.Stop();
            CloseISDNProviders();

            providerConfigStore.CollectionItemAdded -= ISDNProviderConfigAdded;
            providerConfigStore.CollectionItemRemoved -= ISDNProviderConfigRemoved;
            providerConfigStore.CollectionItemModified -= ISDNProviderConfigModified;
            logger.LogWithCode(LogCodes.InfoServiceStopped);
        }

        private void ISDNProviderConfigAdded(object sender, ISDNProviderInfo e)
        {
            AddISDNProvider(e);
        }

        private void ISDNProviderConfigRemoved(object sender, ISDNProviderInfo e)
        {
            // Where is lazy, so matching runs as the loop goes; each provider has its own try, so
            // one failed removal does not stop the rest.
            var removedProviders = isdnProviders.Where(provider => provider.ExtensionID == e.ID);
            foreach (var provider in removedProviders)
            {
                try
                {
                    provider.CloseClientConnection();
                    extensionContainer.TryRemoveExtension(provider);
                    isdnProviders.TryRemove(provider);
                    logger.LogWithCode(LogCodes.InfoProviderRemoved, provider.ExtensionID);
                }
                catch (Exception ex)
                {
                    logger.LogWithCode(LogCodes.ErrorInvalidCannotRemove, ex.Message);
                }
            }
        }

        private void ISDNProviderConfigModified(object sender, ConfigurationChangedEventArgs<ISDNProviderInfo> e)
        {
            var modifiedConfig = e.NewConfig;
            var modifiedProviders = isdnProviders.Where(provider => provider.ExtensionID == modifiedConfig.ID);
            // One try covers both removal and re-adding, so an exception while removing skips
            // creating the replacement. A config switched to disabled ends with its providers
            // removed and nothing added; an enabled one gets a new extension in Init state.
            try
            {
                foreach (var provider in modifiedProviders)
                {
                    provider.CloseClientConnection();
                    extensionContainer.TryRemoveExtension(provider);
                    isdnProviders.TryRemove(provider);
                }

                if (modifiedConfig.Enabled)
                {
                    var newProvider = new ISDNProviderExtension(modifiedConfig, false);
                    extensionContainer.TryAddExtension(newProvider);
                    isdnProviders.Add(newProvider);
                }
                logger.LogWithCode(LogCodes.InfoProviderModified, modifiedConfig.ID);
            }
            catch (Exception ex)
            {
                logger.LogWithCode(LogCodes.ErrorProviderModify, ex.Message);
            }
        }

        private void IsdnReinitializeTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                foreach (var provider in isdnProviders)
                {
                    var config = providerConfigStore.Get(provider.ExtensionID);
                    // Providers in a call or now disabled are left untouched until a later tick.
                    if (HasActiveCall(config.ID) || !config.Enabled)
                        continue;

                    provider.CloseClientConnection();
                    extensionContainer.TryRemoveExtension(provider);
                    isdnProviders.TryRemove(provider);

                    // Passing true makes the new extension check its controller and set State to
                    // Success or Failed.
                    var newProvider = new ISDNProviderExtension(config, true);
                    extensionContainer.TryAddExtension(newProvider);
                    isdnProviders.Add(newProvider);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the pass for the remaining providers, which wait for the next
                // hourly tick.
                logger.LogWithCode(LogCodes.ErrorProviderModify, ex.Message);
            }
        }

        private void InitializeISDNProviders()
        {
            foreach (var providerConfig in providerConfigStore.GetAll())
            {
                AddISDNProvider(providerConfig);
            }
        }

        private void CloseISDNProviders()
        {
            foreach (var provider in isdnProviders)
            {
                logger.LogWithCode(LogCodes.InfoProviderRemoved, provider.ExtensionID);
                provider.CloseClientConnection();
                extensionContainer.TryRemoveExtension(provider);
            }
            // The list is cleared once after the loop rather than per provider.
            isdnProviders.Clear();
        }

        private void AddISDNProvider(ISDNProviderInfo providerConfig)
        {
            try
            {
                // Disabled configs are logged and skipped; the catch keeps one bad config from
                // stopping the loop in InitializeISDNProviders.
                if (!providerConfig.Enabled)
                {
                    logger.LogWithCode(LogCodes.InfoProviderDisabled, providerConfig.ID);
                    return;
                }

                var provider = new ISDNProviderExtension(providerConfig, false);
                extensionContainer.TryAddExtension(provider);
                isdnProviders.Add(provider);
                logger.LogWithCode(LogCodes.InfoProviderAdded, providerConfig.ID);
            }
            catch (Exception ex)
            {
                logger.LogWithCode(LogCodes.ErrorCannotAddProvider, ex.Message);
            }
        }

        public bool HasActiveCall(string id)
        {
            try
            {
                // An id counts as busy if it matches the dialed number, the caller ID or either
                // side's owner ExtensionID in any active session. Any exception returns false,
                // which lets the timer rebuild the provider.
                if (callManager.ActiveSessions.Count() == 0)
                    return false;

                return callManager.ActiveSessions.Any(session =>
                    session.CalleeInfo.DialInfo.Dialed == id ||
                    session.CallerInfo.DialInfo.CallerID == id ||
                    session.CalleeInfo.Owner.ExtensionID == id ||
                    session.CallerInfo.Owner.ExtensionID == id);
            }
            catch
            {
                return false;
            }
        }
    }
}
