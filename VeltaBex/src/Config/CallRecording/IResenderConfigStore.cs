using GarmeNia.Settings;

namespace VeltaBex.Config.CallRecording
{
    /// <summary>
    /// Store of the recordings waiting to be sent again.
    /// </summary>
    public interface IResenderConfigStore : IBaseCollectionConfigStore<ResendObjectConfig>
    {
    }
}
