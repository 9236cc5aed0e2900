using GarmeNia.Settings;

namespace VeltaBex.Config.WebphoneExtension
{
    /// <summary>
    /// Store of the webphone extensions.
    /// </summary>
    public interface IWebphoneExtensionConfigStore : IBaseCollectionConfigStore<WebphoneExtensionConfig>
    {
    }
}
