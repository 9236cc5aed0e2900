using EltaTor.Config;
using GarmeNia.Settings;

namespace CyraLiaPlugin.Config
{
    /// <summary>
    /// Stores the upgrade versions the user was already told about.
    /// </summary>
    public interface IUpgradeNotificationConfigStore : IConfigStore<UpgradeNotification>
    {
    }
}
