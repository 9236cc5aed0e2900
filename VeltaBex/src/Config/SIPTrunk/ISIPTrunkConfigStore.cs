using GarmeNia.Settings;

namespace VeltaBex.Config.SIPTrunk
{
    /// <summary>
    /// Store of the SIP trunks (outside lines).
    /// </summary>
    public interface ISIPTrunkConfigStore : IBaseCollectionConfigStore<PSTNConfig>
    {
    }
}
