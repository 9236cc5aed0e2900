using GarmeNia.Settings;

namespace VeltaBex.Config.EchoSound
{
    /// <summary>
    /// Store of the echo-sound extensions.
    /// </summary>
    public interface IEchoSoundConfigStore : IBaseCollectionConfigStore<EchoSoundConfig>
    {
    }
}
