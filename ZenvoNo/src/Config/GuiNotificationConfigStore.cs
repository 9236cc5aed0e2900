/*
 * Persists, for each owner extension, the set of notification IDs hidden in the GUI, with one
 * entry per owner keyed by OwnerExtension. Hiding creates the owner's entry on first use and adds
 * each ID once. Unhiding removes the ID and drops the whole entry once its set is empty, so stored
 * entries have at least one hidden ID unless they are created some other way.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VeltaBex.Config.Notifications;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using EltaTor.Templates.Notifications;

namespace ZenvoNo.Config
{
    [Export(typeof(IGuiNotificationConfigStore))]
    class GuiNotificationConfigStore : BaseCollectionConfigStore<GuiNotificationConfig>, IGuiNotificationConfigStore
    {
        #region Properties

        protected override string LoggerName
        {
            get
            {
                return "GuiNotificationConfigStore";
            }
        }
        protected override string ConfigName
        {
            get
            {
                return "GuiNotifications";
            }
        }

        #endregion //Properties

        /// <summary>
        /// The owner's extension ID is the key, so Get, Remove and Modify all address a single
        /// owner's entry.
        /// </summary>
        protected override string GetId(GuiNotificationConfig config)
        {
            return config.OwnerExtension;
        }

        /// <summary>
        /// Hides a notification for the extension
        /// </summary>
        public void AddNotificationtoHidden(string ownerExtensionId, NotificationIds notifId)
        {
            GuiNotificationConfig ownerConf = this.Get(ownerExtensionId);
            if (ownerConf == null)
            {
                ownerConf = new GuiNotificationConfig(ownerExtensionId);
                // A new entry is added first so that the Modify call below has a stored entry to
                // update.
                this.Add(ownerConf);
            }
            if (!ownerConf.HiddenNotifications.Contains(notifId))
            {
                ownerConf.HiddenNotifications.Add(notifId);
            }
            // Modify runs even when the ID was already hidden, so the entry is written back every
            // time.
            this.Modify(ownerConf);
        }

        /// <summary>
        /// Remove the saved status for a certain owner
        /// </summary>
        public void RemoveNotificationFromHidden(string ownerExtensionId, NotificationIds notifId)
        {
            GuiNotificationConfig ownerConf = this.Get(ownerExtensionId);
            if (ownerConf != null)
            {
                ownerConf.HiddenNotifications.Remove(notifId);
                // An owner with nothing left hidden is removed instead of being kept with an empty
                // set.
                if (ownerConf.HiddenNotifications.Count == 0)
                {
                    this.Remove(ownerConf);
                }
                else
                    this.Modify(ownerConf);
            }
        }

        /// <summary>
        /// Removes the notification settings of the owner
        /// </summary>
        public void RemoveOwnerNotificationSettings(string ownerExtensionId)
        {
            // Removes the owner's whole entry, including every hidden ID, in a single call.
            this.Remove(ownerExtensionId);
        }
    }

}
