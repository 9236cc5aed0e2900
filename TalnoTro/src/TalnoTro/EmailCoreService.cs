/*
 * Keeps a set of email extensions in step with the email configuration store, and registers each
 * extension with the shared extension container. Start subscribes to the store's add, modify and
 * remove events, then builds an extension for each enabled config. From then on, the event
 * handlers add, modify or remove extensions as configs change. Stop unsubscribes and removes the
 * extension of each config still in the store. The shared state is the emailExtensions dictionary,
 * and all writes to it go through AddExtension and RemoveExtension under the sync lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CyriVel.Config;
using TalnoTro.Log;
using VeltaBex.Config.Email;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;

namespace TalnoTro
{
    /// <summary>
    /// Email core service
    /// </summary>
    [Export(typeof(ICoreService))]
    public class EmailCoreService : ICoreService
    {
        /// <summary>
        /// The container and both stores are fetched once from the ServiceLocator in the
        /// constructor and reused for the service's lifetime.
        /// </summary>
        private IExtensionContainer extensionContainer;
        private IEmailConfigStore emailConfigStore;
        private IEmailReSendStore emailReSendStore;

        /// <summary>
        /// Entries are keyed by each extension's ExtensionID, while lookups here use the config ID,
        /// so the two are expected to match; guarded by sync.
        /// </summary>
        private Dictionary<string, IEmailExtension> emailExtensions;
        /// <summary>
        /// Single lock object shared by GetExtension, AddExtension and RemoveExtension.
        /// </summary>
        private object sync;
        private log4net.ILog logger;

        /// <summary>
        /// Creates a new Email Core service
        /// </summary>
        public EmailCoreService()
        {
            sync = new object();
            logger = log4net.LogManager.GetLogger("EmailProviderCoreService");

            // Log codes are registered before the first LogWithCode call below uses them.
            LogMessageSource.RegisterLogCodes();

            ILogEx.LogWithCode(logger, LogCodes.InfoServiceIntializing);
            emailConfigStore = ServiceLocator.GetService<IEmailConfigStore>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            emailReSendStore = ServiceLocator.GetService<IEmailReSendStore>();

            emailExtensions = new Dictionary<string, IEmailExtension>();
            ILogEx.LogWithCode(logger, LogCodes.InfoServiceIntialized);
        }

        /// <summary>
        /// Starts the Email Core service
        /// </summary>
        public void Start()
        {
            ILogEx.LogWithCode(logger, LogCodes.InfoServiceStarting);
            // Handlers are attached before the initial scan, and AddExtension ignores an ID that
            // is already present, so a config seen both by an event and by the scan yields one
            // extension.
            emailConfigStore.CollectionItemAdded += emailConfigStore_CollectionItemAdded;
            emailConfigStore.CollectionItemModified += emailConfigStore_CollectionItemModified;
            emailConfigStore.CollectionItemRemoved += emailConfigStore_CollectionItemRemoved;

            foreach (EmailConfig config in emailConfigStore.GetAll())
            {
                var emailExtension = new EmailExtension(config);
                // Disabled configs are skipped; this ContainsKey check is repeated under the lock
                // inside AddExtension.
                if (config.Enabled && !emailExtensions.ContainsKey(config.ID))
                {
                    AddExtension(emailExtension);
                }
            }
            ILogEx.LogWithCode(logger, LogCodes.InfoServiceStarted);
        }

        /// <summary>
        /// Stops the Email Core service
        /// </summary>
        public void Stop()
        {
            ILogEx.LogWithCode(logger, LogCodes.InfoServiceStopping);
            // Unsubscribing first stops store events from adding extensions again while they are
            // being removed.
            emailConfigStore.CollectionItemAdded -= emailConfigStore_CollectionItemAdded;
            emailConfigStore.CollectionItemModified -= emailConfigStore_CollectionItemModified;
            emailConfigStore.CollectionItemRemoved -= emailConfigStore_CollectionItemRemoved;

            // Removal walks the configs currently in the store, not the dictionary, so an
            // extension whose ID is no longer in the store is not removed here.
            RemoveExtensions();

            foreach (EmailConfig config in emailConfigStore.GetAll())
            {
                IEmailExtension extension = GetExtension(config.ID);
                if (extension != null)
                {
                    extension.Modify(config);
                }
            }
            ILogEx.LogWithCode(logger, LogCodes.InfoServiceStopped);
        }

        /// <summary>
        /// Handles an edited config. If the config is enabled, it modifies the existing extension,
        /// or creates one if none exists. If it is disabled, it removes the extension. Any
        /// exception is logged and swallowed, so one bad config does not stop the store from
        /// raising later events.
        /// </summary>
        void emailConfigStore_CollectionItemModified(object sender, GarmeNia.Settings.ConfigurationChangedEventArgs<EmailConfig> e)
        {
            try
            {
                if (e.NewConfig.Enabled)
                {
                    IEmailExtension emailExtension = GetExtension(e.NewConfig.ID);
                    if (emailExtension == null)
                    {
                        AddExtension(new EmailExtension(e.NewConfig));
                    }
                    else
                    {
                        emailExtension.Modify(e.NewConfig);
                    }
                }
                else
                {
                    // RemoveExtension does nothing if no extension has this ID, so disabling an
                    // already-inactive config is harmless.
                    RemoveExtension(e.NewConfig.ID);
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, LogCodes.ErrorExtensionModify, ex.Message);
            }
        }

        /// <summary>
        /// A config removed from the store drops its extension, if one exists, together with its
        /// pending re-send entries; exceptions are caught inside RemoveExtension.
        /// </summary>
        void emailConfigStore_CollectionItemRemoved(object sender, EmailConfig e)
        {
            var emailExtension = GetExtension(e.ID);
            if (emailExtension == null)
            {
                return;
            }
            RemoveExtension(emailExtension.ExtensionID);
        }

        void emailConfigStore_CollectionItemAdded(object sender, EmailConfig e)
        {
            var emailExtension = GetExtension(e.ID);
            if (emailExtension == null)
            {
                // The incoming config object itself is marked enabled before the extension is
                // built, so a newly added config always starts, whatever its Enabled value was.
                e.Enabled = true;
                AddExtension(new EmailExtension(e));
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the ID is unknown; callers test for null.
        /// </summary>
        private IEmailExtension GetExtension(string name)
        {
            lock (sync)
            {
                if (!emailExtensions.ContainsKey(name))
                {
                    return null;
                }
                return emailExtensions[name];
            }
        }

        /// <summary>
        /// A duplicate ExtensionID is ignored. The dictionary entry is added before the container
        /// call, so if TryAddExtension throws, the entry remains and the error is only logged.
        /// </summary>
        private void AddExtension(IEmailExtension emailExtension)
        {
            lock (sync)
            {
                try
                {
                    if (emailExtensions.ContainsKey(emailExtension.ExtensionID))
                    {
                        return;
                    }
                    emailExtensions.Add(emailExtension.ExtensionID, emailExtension);
                    extensionContainer.TryAddExtension(emailExtension);
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorCannotAddExtension, ex.Message);
                }
            }
        }

        /// <summary>
        /// Steps run in order: container removal, then re-send cleanup, then the dictionary entry.
        /// If an earlier step throws, the entry stays, and a later call with the same ID will try
        /// again.
        /// </summary>
        private void RemoveExtension(string name)
        {
            lock (sync)
            {
                try
                {
                    if (!emailExtensions.ContainsKey(name))
                    {
                        return;
                    }
                    extensionContainer.TryRemoveExtension(emailExtensions[name]);
                    // Drops queued re-send entries whose UserName equals this extension ID.
                    emailReSendStore.RemoveWhere(config =>
                    {
                        return config.UserName == name;
                    });
                    emailExtensions.Remove(name);
                    
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorInvalidCannotRemoveExtension, ex.Message);
                }
            }
        }

        /// <summary>
        /// Each call to RemoveExtension takes and releases the lock on its own, so this loop holds
        /// no lock across configs.
        /// </summary>
        private void RemoveExtensions()
        {
            foreach (var item in emailConfigStore.GetAll())
            {
                RemoveExtension(item.ID);
            }
        }
    }
}
