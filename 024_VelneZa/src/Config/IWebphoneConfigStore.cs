// Added: the store interfaces the webphone config stores are exported under (missing in the first commit).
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
