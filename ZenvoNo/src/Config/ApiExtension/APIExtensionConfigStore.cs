/*
 * Exposes the API extension configuration through the IAPIExtensionConfigStore export. Loading and
 * storing are left to the collection base class, which is given a logger name, a config name and
 * each entry's ID.
 */
using GarmeNia.Settings;
using System.ComponentModel.Composition;
using VeltaBex.ApiExtension;

namespace ZenvoNo.Config.ApiExtension
{
  /// <summary>
  /// Class for loading/storing the API extension configuration.
  /// </summary>
  [Export(typeof(IAPIExtensionConfigStore))]
  class APIExtensionConfigStore : BaseCollectionConfigStore<APIExtensionConfig>, IAPIExtensionConfigStore
  {
    protected override string LoggerName
    {
      get { return "ZenvoNo.APIExtension"; }
    }

    protected override string ConfigName
    {
      get { return "APIExtensionConfig"; }
    }

    protected override string GetId(APIExtensionConfig config)
    {
      return config.ID;
    }
  }
}
