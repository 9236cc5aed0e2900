using GarmeNia.Settings;

namespace VelneZa.Config
{
    public interface IWebphoneConfigStore : IBaseCollectionConfigStore<WebphoneConfig>
    {
    }

    public interface IJavascriptApiConfigStore : IConfigStore<JavascriptApiSettings>
    {
    }
}
