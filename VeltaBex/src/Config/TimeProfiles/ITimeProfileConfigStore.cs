using GarmeNia.Settings;

namespace VeltaBex.Config.TimeProfiles
{
    /// <summary>
    /// Store of the time profiles.
    /// </summary>
    public interface ITimeProfileConfigStore : IBaseCollectionConfigStore<TimeProfile>
    {
    }
}
