using GarmeNia.Settings;

namespace VeltaBex.Config.CallRecording
{
    /// <summary>
    /// Store of the call-recording profiles.
    /// </summary>
    public interface ICallRecordingConfigStore : IBaseCollectionConfigStore<CallRecordingConfig>
    {
    }
}
