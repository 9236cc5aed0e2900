using VeltaBex.Config.CallRecording;
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace ZenvoNo.Config
{
  /// <summary>
  /// Class for loading and storing the call recording configuration.
  /// </summary>
  [Export(typeof(ICallRecordingConfigStore))]
  internal class CallRecordingConfigStore : BaseCollectionConfigStore<CallRecordingConfig>, ICallRecordingConfigStore
  {
    /// <summary>
    /// Name of the service Logger instance.
    /// </summary>
    protected override string LoggerName
    {
      get
      {
        return "ZenvoNo.CallRecording";
      }
    }

    /// <summary>
    /// Config name used for the json file name.
    /// </summary>
    protected override string ConfigName
    {
      get
      {
        // Renaming this moves storage to a new file and leaves earlier recording settings behind.
        return "CallRecording";
      }
    }

    /// <summary>
    /// Records are keyed by ID, so two recording settings with the same ID would map to one key.
    /// </summary>
    protected override string GetId(CallRecordingConfig config)
    {
      return config.ID;
    }
  }
}
