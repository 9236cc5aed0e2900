using GarmeNia.Settings;

namespace VeltaBex.Config.SIP
{
    /// <summary>
    /// Store of the SIP extensions.
    /// </summary>
    public interface ISIPExtensionConfigStore : IBaseCollectionConfigStore<SIPExtensionInfo>
    {
    }
}
