/*
 * Keeps one VoiceMailExtension registered in the PBX extension container for each enabled
 * voicemail config, and keeps that set in line with the config store. The constructor gets its
 * services from the service locator. Start first adds an extension for every stored config, then
 * registers the voice message summary provider, then subscribes to the store's add, remove and
 * modify events. Stop unsubscribes from those events before removing every tracked extension. The
 * voiceMails list is the shared record that the remove, modify and stop paths search by
 * ExtensionID.
 */
using Ozeki.VoIP.PBX.Services;
using VeltaBex.Config;
using VeltaBex.Config.Voicemail;
using VeltaBex.Subscription;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using RennoMex.Log;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace RennoMex
{
    /// <summary>
    /// Exported through MEF as an ICoreService.
    /// </summary>
    [Export(typeof(ICoreService))]
    public class VoiceMailservice : ICoreService
    {
        IExtensionContainer extensionContainer;
        log4net.ILog logger;
        IVoicemailConfigStore voiceMailConfigStore;
        IMessageSummaryManager msgSummaryManager;

        /// <summary>
        /// Holds the extensions this service created, so the remove and modify handlers can find
        /// them by ExtensionID and Stop can remove them all.
        /// </summary>
        ConcurrentList<VoiceMailExtension> voiceMails;

        public VoiceMailservice()
        {
            logger = log4net.LogManager.GetLogger("VoiceMailPlugin");
            // Registers the log codes before the first LogWithCode call below.
            LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(LogCodes.InfoServiceIntializing);
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            voiceMailConfigStore = ServiceLocator.GetService<IVoicemailConfigStore>();
            voiceMails = new ConcurrentList<VoiceMailExtension>();
            msgSummaryManager = ServiceLocator.GetService<IMessageSummaryManager>();
            logger.LogWithCode(LogCodes.InfoServiceIntialized);
        }

        public void Start()
        {
            logger.LogWithCode(LogCodes.InfoServiceStarting);

            // Existing configs are loaded before the change events are hooked up.
            InitializeVoiceMails();
            msgSummaryManager.RegisterProvider(new VoiceMessageSummaryProvider());

            voiceMailConfigStore.CollectionItemAdded += voiceMailConfigStore_VoiceMailConfigAdded;
            voiceMailConfigStore.CollectionItemRemoved += voiceMailConfigStore_VoiceMailConfigRemoved;
            voiceMailConfigStore.CollectionItemModified += voiceMailConfigStore_VoiceMailConfigModified;

            logger.LogWithCode(LogCodes.InfoServiceStarted);
        }

        public void Stop()
        {
            logger.LogWithCode(LogCodes.InfoServiceStopping);
            // Handlers are detached first, so store events no longer reach this service while
            // CloseVoiceMails empties the list.
            voiceMailConfigStore.CollectionItemAdded -= voiceMailConfigStore_VoiceMailConfigAdded;
            voiceMailConfigStore.CollectionItemRemoved -= voiceMailConfigStore_VoiceMailConfigRemoved;
            voiceMailConfigStore.CollectionItemModified -= voiceMailConfigStore_VoiceMailConfigModified;
            CloseVoiceMails();
            logger.LogWithCode(LogCodes.InfoServiceStopped);
        }

        private void InitializeVoiceMails()
        {
            foreach (VoiceMailConfig voiceMail in voiceMailConfigStore.GetAll())
            {
                AddVoiceMail(voiceMail);
            }
        }

        void voiceMailConfigStore_VoiceMailConfigRemoved(object sender, VoiceMailConfig voiceMail)
        {
            // Every tracked extension whose ExtensionID equals the removed config's ID is taken
            // out of both the container and the list. A failure on one is logged and the loop goes
            // on.
            var found = from provider in voiceMails where provider.ExtensionID == voiceMail.ID select provider;
            foreach (var provider in found)
            {
                try
                {
                    logger.LogWithCode(LogCodes.InfoVoiceMailRemoved, voiceMail.ID);
                    extensionContainer.TryRemoveExtension(provider);
                    voiceMails.TryRemove(provider);
                }
                catch (Exception ex)
                {
                    logger.LogWithCode(LogCodes.ErrorWhileRemovingExtension, ex.Message);
                }
            }
        }

        void voiceMailConfigStore_VoiceMailConfigAdded(object sender, VoiceMailConfig e)
        {
            AddVoiceMail(e);
        }

        void voiceMailConfigStore_VoiceMailConfigModified(object sender, ConfigurationChangedEventArgs<VoiceMailConfig> e)
        {
            VoiceMailConfig newConfig = e.NewConfig;
            // get all extensions with this config ID
            var foundProviders = voiceMails.Where(vm => vm.ExtensionID == newConfig.ID);

            // A modified config with no tracked extension, such as one that was disabled when
            // first seen, is treated as an add. AddVoiceMail skips it again if it is still
            // disabled.
            if (!foundProviders.Any())
            {
                AddVoiceMail(newConfig);
                return;
            }

            foreach (var extension in foundProviders)
            {
                // Settings are updated in place. A config that is switched to disabled keeps its
                // extension registered, and OnCalled rejects calls while its enabled flag is
                // false.
                extension.Modify(newConfig);
                logger.LogWithCode(LogCodes.InfoVoiceMailModified, newConfig.ID);
            }
        }

        private void AddVoiceMail(VoiceMailConfig voiceMail)
        {
            try
            {
                // Disabled configs never get an extension, so they are not found later by the
                // remove or modify handlers.
                if (voiceMail.Enabled == false)
                {
                    logger.LogWithCode(LogCodes.InfoVoiceMailDisabled, voiceMail.ID);
                    return;
                }
                logger.LogWithCode(LogCodes.InfoVoiceMailAdded, voiceMail.ID);
                // The constructor catches its own errors and sets State to Failed. Such an
                // extension is still added to the container and the list below.
                VoiceMailExtension extension = new VoiceMailExtension(voiceMail.ID, voiceMail);
                extensionContainer.TryAddExtension(extension);
                voiceMails.Add(extension);
            }
            catch (Exception ex)
            {
                // A null config fails at the Enabled check and lands here, so a placeholder text
                // replaces ToString.
                string strVoiceMail = (voiceMail == null ) ? "voiceMail is null" : voiceMail.ToString();
                logger.LogWithCode(LogCodes.ErrorAddVoiceMail, strVoiceMail, ex.Message);
            }
        }

        private void CloseVoiceMails()
        {
            // Each extension is removed from the container, then the whole list is cleared at
            // once.
            foreach (var vm in voiceMails)
            {
                logger.LogWithCode(LogCodes.InfoVoiceMailRemoved, vm.ExtensionID);
                extensionContainer.TryRemoveExtension(vm);
            }
            voiceMails.Clear();
        }
    }
}
