//This file contains Web GUI plugin (upgrade notification) config storage implementation.

using System.ComponentModel.Composition;
using EltaTor.Config;
using GarmeNia.Settings;

namespace CyraLiaPlugin.Config
{
    /// <summary>
    /// Exported as IUpgradeNotificationConfigStore.
    /// </summary>
    [Export(typeof(IUpgradeNotificationConfigStore))]
    class UpgradeNotificationConfigStore : AbstractConfigStore<UpgradeNotification>, IUpgradeNotificationConfigStore
    {
        #region Protected methods.
        /// <summary>
        /// Logger name to create ILogEx Logger object in Load method.
        /// </summary>
        protected override string LoggerName
        {
            // Entries from this store are logged under this name, so log filters keyed on it must
            // change along with it.
            get { return "ZenvoNo.Config.UpgradeNotification"; }
        }

        /// <summary>
        /// Name of the config store. Used for logging.
        /// </summary>
        protected override string ConfigName
        {
            // Appears in this store's log messages, so renaming it changes their text.
            get { return "UpgradeNotification"; }
        }

        #endregion
    }
}
