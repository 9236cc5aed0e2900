using GarmeNia.Settings;

namespace VeltaBex.Config.Voicemail
{
    /// <summary>
    /// Store of the voicemail extensions.
    /// </summary>
    public interface IVoicemailConfigStore : IBaseCollectionConfigStore<VoiceMailConfig>
    {
    }
}
