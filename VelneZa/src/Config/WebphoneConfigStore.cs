/*
 * Exported through MEF as the webphone config store. The base collection store keeps webphone
 * configs under the setting name WebphoneLineSettings, each keyed by its ID.
 */
using System.ComponentModel.Composition;
using VeltaBex.Config;
using GarmeNia.Settings;

namespace VelneZa.Config{
  [Export(typeof (IWebphoneConfigStore))]
  class WebphoneConfigStore : BaseCollectionConfigStore<WebphoneConfig>, IWebphoneConfigStore {
    protected override string LoggerName {
      get { return "WellaLor.Config.WebphoneConfigStore"; }
    }

    protected override string ConfigName {
      get { return "WebphoneLineSettings"; }
    }

    protected override string GetId(WebphoneConfig config) {
      return config.ID;
    }
  }
}
