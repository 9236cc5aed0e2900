/*
 * Keeps the PBX's set of echo/sound test extensions in step with the stored configurations. The
 * constructor resolves the extension container and the config store and registers the log texts.
 * Start creates an extension for each enabled config and then subscribes to the store's add,
 * remove and modify events. Stop unsubscribes and then removes every extension the service
 * created. echoSounds tracks the extensions registered here, so they can be found by ID for modify
 * or remove and taken down on Stop.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;

using log4net;
using Ozeki.VoIP.PBX; 
using Ozeki.VoIP.PBX.Services;

using JalriDex.Log;
using VeltaBex.Config.EchoSound;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace JalriDex
{
    [Export(typeof(ICoreService))]
    public class EchoSoundTestService : ICoreService
    {
        private ILog logger;
        private EchoSoundExtension extension;
        private IExtensionContainer extensionContainer;
        private IEchoSoundConfigStore echoSoundConfigStore;
        private ConcurrentList<EchoSoundExtension> echoSounds;

        public EchoSoundTestService()
        {
            logger = LogManager.GetLogger("EchoSoundTestService");
            // Registers the message texts for the log codes before the first coded log entry below
            // uses them.
            LogMessageSource.RegisterLogCodes();

            ILogEx.LogWithCode(logger, LogCodes.InfoServiceIntializing);

            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            echoSoundConfigStore = ServiceLocator.GetService<IEchoSoundConfigStore>();
            echoSounds = new ConcurrentList<EchoSoundExtension>();

            ILogEx.LogWithCode(logger, LogCodes.InfoServiceIntialized);
        }

        public void Start()
        {
            ILogEx.LogWithCode(logger, LogCodes.InfoEchoServiceStarting);
            
            // Existing configs are turned into extensions first, and only then does the service
            // listen for changes to the store.
            InitializeEchoSound();
            echoSoundConfigStore.CollectionItemAdded += echoSoundConfigStore_EchoSoundConfigAdded;
            echoSoundConfigStore.CollectionItemRemoved += echoSoundConfigStore_EchoSoundConfigRemoved;
            echoSoundConfigStore.CollectionItemModified += echoSoundConfigStore_EchoSoundConfigModified;

            ILogEx.LogWithCode(logger, LogCodes.InfoEchoServiceStarted);
        }

        public void Stop()
        {
            ILogEx.LogWithCode(logger, LogCodes.InfoEchoServiceStopping);

            // Unsubscribing comes first, so no config change can add or modify an extension while
            // CloseEchoSounds empties the list.
            this.echoSoundConfigStore.CollectionItemAdded -= echoSoundConfigStore_EchoSoundConfigAdded;
            this.echoSoundConfigStore.CollectionItemRemoved -= echoSoundConfigStore_EchoSoundConfigRemoved;
            this.echoSoundConfigStore.CollectionItemModified -= echoSoundConfigStore_EchoSoundConfigModified;

            CloseEchoSounds();
            
            ILogEx.LogWithCode(logger, LogCodes.InfoEchoServiceStopped);
        }

        private void InitializeEchoSound()
        {
            foreach (EchoSoundConfig config in echoSoundConfigStore.GetAll())
            {
                AddEchoSound(config);
            }
        }

        /// <summary>
        /// Removes every tracked extension whose ExtensionID matches the deleted config's ID. Each
        /// removal has its own try block, so one failure is logged and the remaining matches are
        /// still processed.
        /// </summary>
        private void echoSoundConfigStore_EchoSoundConfigRemoved(object sender, EchoSoundConfig echoSound)
        {
            var echos = echoSounds.Where(echo => echo.ExtensionID == echoSound.ID);
            foreach(var echo in echos)
            {
                try {                 
                    ILogEx.LogWithCode(logger, LogCodes.InfoEchoSoundExtensionRemoved, echoSound.ID);
                    extensionContainer.TryRemoveExtension(echo);
                    echoSounds.TryRemove(echo);
                } catch (Exception e)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorRemoveEchoExtension, e.Message);
                }
            }
        }

        private void echoSoundConfigStore_EchoSoundConfigAdded(object sender, EchoSoundConfig e)
        {
            AddEchoSound(e);
        }

        /// <summary>
        /// If no tracked extension has the new ID, the change is handled as an add. For example, a
        /// config that was disabled when first loaded was skipped by AddEchoSound, so enabling it
        /// later takes this path. Otherwise, each match receives the new config through Modify.
        /// </summary>
        private void echoSoundConfigStore_EchoSoundConfigModified(object sender, ConfigurationChangedEventArgs<EchoSoundConfig> e)
        {
            var echos = echoSounds.Where(echo => echo.ExtensionID == e.NewConfig.ID);
            if (!echos.Any())
            {
                AddEchoSound(e.NewConfig);
                return;
            }

            foreach (var echo in echos)
            {
                ILogEx.LogWithCode(logger, LogCodes.InfoEchoSoundExtensionModified, e.NewConfig.ID);
                echo.Modify(e.NewConfig);
            }
        }

        /// <summary>
        /// Disabled configs are logged and skipped, so they never get an extension or an entry in
        /// echoSounds. Any exception is logged and swallowed, so one bad config does not stop Start
        /// or the change handlers.
        /// </summary>
        private void AddEchoSound(EchoSoundConfig config)
        {
            try
            {
                if (!config.Enabled)
                {
                    ILogEx.LogWithCode(logger, LogCodes.InfoEchoSoundDisabled, config.ID);
                    return;
                }

                ILogEx.LogWithCode(logger, LogCodes.InfoEchoSoundAdded, config.ID);
                EchoSoundExtension echo = new EchoSoundExtension(config);
                extensionContainer.TryAddExtension(echo);
                // The extension is only tracked after the constructor and TryAddExtension return
                // without throwing.
                echoSounds.Add(echo);

            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, LogCodes.ErrorWhileAdding, ex.Message);
            }
        }

        /// <summary>
        /// Removes every tracked extension from the container and then empties the list. Unlike the
        /// config-removed handler, this method catches no exceptions.
        /// </summary>
        private void CloseEchoSounds()
        {
            foreach (EchoSoundExtension echo in echoSounds)
            {
                ILogEx.LogWithCode(logger, LogCodes.InfoEchoSoundRemove, echo.ExtensionID);
                extensionContainer.TryRemoveExtension(echo);
            }

            echoSounds.Clear();
        }
    }
}
