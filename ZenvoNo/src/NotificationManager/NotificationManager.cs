/*
 * Fans notification messages out to rule handlers, one per stored system-notification config, and
 * suppresses repeated messages per source. The constructor builds the handler list from the config
 * store and subscribes to its add, remove and modify events, which start or dispose handlers so
 * the list follows the store. A public send first compares the message with the last one stored
 * for its source, then passes new ones to every active handler. Extension and outside-line state
 * changes take the same path and also raise EntityStateChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using ZenvoNo.GUI.SystemNotifications;
using VeltaBex.Log;
using VeltaBex.NotificationManager;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using LogLevel = GarmeNia.Util.Log.LogLevel;

namespace ZenvoNo.NotificationManager
{
    [Export(typeof(global::VeltaBex.NotificationManager.INotificationManager))]
    public class NotificationManager : INotificationManager
    {
        public event EventHandler<StateChangedEventArgs> EntityStateChanged;

        /// <summary>
        /// Guards both the handler list and the lookup and update of previous messages; handlers
        /// are started and disposed outside it.
        /// </summary>
        private readonly object sync;
        private readonly ILog logger;

        private readonly ISystemNotificationsConfigStore config_store;
        private readonly List<NotificationHandler> list;

        private Dictionary<string, NotificationMessage> _previousNotificationMessages;
        private IPreviousNotificationsConfigStore _previousNotificationsConfigStore;

        #region Constructors

        public NotificationManager()
        {
            sync = new object();
            logger = LogManager.GetLogger("ZenvoNo.NotificationManager");

            config_store = ServiceLocator.GetService<ISystemNotificationsConfigStore>();
            config_store.CollectionItemAdded += ConfigStoreOnCollectionItemAdded;
            config_store.CollectionItemRemoved += ConfigStoreOnCollectionItemRemoved;
            config_store.CollectionItemModified += ConfigStoreOnCollectionItemModified;

            _previousNotificationMessages = new Dictionary<string, NotificationMessage>();
            _previousNotificationsConfigStore = ServiceLocator.GetService<IPreviousNotificationsConfigStore>();

            //Create the list of ONR
            List<SystemNotificationsConfig> orlist = config_store.GetAll();
            list = new List<NotificationHandler>();
            // Each stored config gets its own handler, which is started as soon as it is added.
            foreach (SystemNotificationsConfig notificationConfig in orlist)
            {
                AddNotificationHandlerToList(new NotificationHandler(notificationConfig));
            }
        }
        #endregion

        #region Send Notification

        public void SendNotification(NotificationMessageType messageType, string sourceName, string extraInformation = null)
        {
            NotificationMessage newNotificationMessage = new NotificationMessage(messageType, sourceName, extraInformation);

            lock(sync)
            {
                // The store keeps one last message per source name, and a message is a repeat when
                // its ToString text matches the stored one. Example: two calls for "Extension:
                // 101" with "Actual state is: Online." send once; a later Offline message replaces
                // the stored entry and is sent.
                PreviousNotificationMessage previousNotificationMessage = _previousNotificationsConfigStore.Get(sourceName);

                if (previousNotificationMessage != null)
                {
                    if (previousNotificationMessage.NotificationMessage.ToString().Equals(newNotificationMessage.ToString()))
                    {
                        return;
                    }
                    else
                    {
                        _previousNotificationsConfigStore.Modify(new PreviousNotificationMessage(sourceName, newNotificationMessage));
                    }
                }
                else
                {
                    _previousNotificationsConfigStore.Add(new PreviousNotificationMessage(sourceName, newNotificationMessage));
                }
            }

            // Sent outside the first lock; the private overload takes the lock again while
            // forwarding.
            SendNotification(newNotificationMessage);
        }

        #endregion Send Notification

        #region Entity state changed

        public void ExtensionStateChanged(bool connected, string extension)
        {
            StateChangedOfExtension(connected, extension, false);
        }

        public void OutsideLineStateChanged(bool connected, string extension)
        {
            StateChangedOfExtension(connected, extension, true);
        }

        #endregion Entity state changed

        #region ONR methods

        /// <summary>
        /// Add an ONR to the list and start the thread in the Handler.
        /// </summary>
        /// <param name="handler">A NotificationHandler instance, which handles the rule</param>
        private void AddNotificationHandlerToList(NotificationHandler handler)
        {
            lock (sync)
            {
                // Contains uses the handler type's equality, so an equal handler already listed
                // keeps its place, and the new instance is still started below.
                if (!list.Contains(handler))
                {
                    list.Add(handler);
                }
            }

            handler.Start();
        }

        /// <summary>
        /// Remove an ONR from the list and close the thread in the handler.
        /// </summary>
        /// <param name="handler">A NotificationHandler instance, which handles the rule</param>
        private void RemoveNotificationHandlerFromList(NotificationHandler handler)
        {
            lock (sync)
            {
                // The listed instance is fetched by index because it is the one that was started;
                // the argument is usually a fresh handler built only to match it.
                if (list.Contains(handler))
                {
                    handler = list[list.IndexOf(handler)];
                    list.Remove(handler);
                }
            }

            // Disposes the instance removed from the list, or the instance passed in when none was
            // listed.
            handler.Dispose();
        }

        #endregion ONR methods

        #region Private methods

        private void ConfigStoreOnCollectionItemAdded(object sender, SystemNotificationsConfig config)
        {
            AddNotificationHandlerToList(new NotificationHandler(config));
        }

        private void ConfigStoreOnCollectionItemModified(object sender, ConfigurationChangedEventArgs<SystemNotificationsConfig> e)
        {
            // A changed config replaces its handler: the one matching the old config is removed
            // and disposed, then one built from the new config is added and started.
            RemoveNotificationHandlerFromList(new NotificationHandler(e.OldConfig));
            AddNotificationHandlerToList(new NotificationHandler(e.NewConfig));
        }

        private void ConfigStoreOnCollectionItemRemoved(object sender, SystemNotificationsConfig config)
        {
            RemoveNotificationHandlerFromList(new NotificationHandler(config));
        }

        private void StateChangedOfExtension(bool connected, string extension, bool isOutsideLine)
        {
            // The source name joins entity and extension, so "Extension: 101" and "OutsideLine:
            // 101" are deduplicated separately.
            string entity = (isOutsideLine) ? "OutsideLine" : "Extension";
            string state = (connected) ? "Online" : "Offline";
            string notificationMessage = "Actual state is: " + state + ".";

            SendNotification((isOutsideLine) ? NotificationMessageType.OutsideLineStateChanged : NotificationMessageType.ExtensionStateChanged, entity + ": " + extension, notificationMessage);
            // Raised even when the notification was a repeat and nothing was sent.
            OnEntityStateChanged(new StateChangedEventArgs(state, extension));
        }

        /// <summary>
        /// Send Notify to ONRs. It notify all ONR which are active.
        /// </summary>
        /// <param name="message">The notification message to be sent</param>
        private void SendNotification(NotificationMessage message)
        {
            ILogEx.LogWithCode(logger, PBXLogCodes.NotificationMessageWillSend, message.ToString());

            lock (sync)
            {
                // Inactive rules are skipped for each message, and the lock is held while every
                // handler receives it, so list changes wait until all have it.
                foreach (NotificationHandler handler in list.Where(rule => rule.Settings.Active))
                {
                    handler.SendNotification(message);
                }
            }
        }

        #endregion Private methods

        #region Event methods

        private void OnEntityStateChanged(StateChangedEventArgs e)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invoke.
            EventHandler<StateChangedEventArgs> copy = EntityStateChanged;

            if (copy != null)
            {
                copy(this, e);
            }
        }

        #endregion Event methods
    }
}
