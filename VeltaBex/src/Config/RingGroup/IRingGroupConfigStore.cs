using GarmeNia.Settings;

namespace VeltaBex.Config.RingGroup
{
    /// <summary>
    /// Store of the ring groups.
    /// </summary>
    public interface IRingGroupConfigStore : IBaseCollectionConfigStore<RingingGroupConfig>
    {
    }
}
