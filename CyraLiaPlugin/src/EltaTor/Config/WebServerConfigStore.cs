/*
 * Stores web server settings as a collection named WebServerSettings and supplies a default when
 * none exist.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using log4net;
using GarmeNia.Settings;

namespace EltaTor.Config
{
    [Export(typeof(IWebServerConfigStore))]
    internal class WebServerConfigStore : BaseCollectionConfigStore<WebServerConfig>, IWebServerConfigStore
    {
        protected override string LoggerName
        {
            get { return "CyraLiaPlugin.Config.WebServerConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "WebServerSettings"; }
        }

        protected override CollectionConfigs<WebServerConfig> CreateDeafultSettings()
        {
            // The default is one section named PBX with a single binding on port 7777. GetId keys
            // entries by ConfigSection, so section names identify entries.
            var bindings = new List<BindingInfo>();
            bindings.Add(new BindingInfo(7777, false));

            var defaultConfig = new WebServerConfig("PBX", bindings);

            return new CollectionConfigs<WebServerConfig>() { Elements = { defaultConfig } };
        }

        protected override string GetId(WebServerConfig config)
        {
            return config.ConfigSection;
        }
    }
}
