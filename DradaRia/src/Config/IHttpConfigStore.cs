using GarmeNia.Settings;
using VeltaBex.Config.HTTP;

namespace DradaRia.Config
{
    /// <summary>
    /// Store of the HTTP API settings ("HttpSettings").
    /// </summary>
    public interface IHttpConfigStore : IConfigStore<HttpSettings>
    {
    }

    /// <summary>
    /// Store of the HTTP notifiers, keyed by API extension ("HTTPNotifierSettings").
    /// </summary>
    public interface IHttpNotifierConfigStore : IBaseCollectionConfigStore<HttpNotifier>
    {
    }
}
