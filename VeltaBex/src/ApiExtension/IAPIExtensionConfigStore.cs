using GarmeNia.Settings;

namespace VeltaBex.ApiExtension
{
    /// <summary>
    /// Store of the API extensions.
    /// </summary>
    public interface IAPIExtensionConfigStore : IBaseCollectionConfigStore<APIExtensionConfig>
    {
    }
}
