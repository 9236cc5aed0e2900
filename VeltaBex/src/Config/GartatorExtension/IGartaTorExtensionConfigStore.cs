using GarmeNia.Settings;

namespace VeltaBex.Config.GartatorExtension
{
    /// <summary>
    /// Store of the GartaTor (IVR script) extensions.
    /// </summary>
    public interface IGartaTorExtensionConfigStore : IBaseCollectionConfigStore<GartaTorExtensionConfig>
    {
    }
}
