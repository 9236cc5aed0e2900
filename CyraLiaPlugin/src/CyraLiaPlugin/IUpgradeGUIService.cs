using System.ServiceModel;
using EltaTor;

namespace CyraLiaPlugin
{
    /// <summary>
    /// WCF contract of UpgradeGUIService: the upgrade jobs of IUpgradeService offered to the web GUI.
    /// </summary>
    [ServiceContract]
    public interface IUpgradeGUIService : IUpgradeService
    {
    }
}
