/*
 * Server side of the SDK GUI calls, published as a WCF service for ISdkGuiService. The constructor
 * resolves the config store and the SDK service through the service locator. Settings reads and
 * writes go to the store; the client list and kick requests go to the SDK service.
 */
using System.Collections.Generic;
using OPSSDKPlugin.Config.SDK;
using VeltaBex.GUI.Abstract;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;

namespace OPSSDKPlugin.GUI.SDK
{
    [WCFService(typeof(SdkGuiService), typeof(ISdkGuiService))]
    class SdkGuiService : ISdkGuiService
    {
        private ISdkConfigStore _configStore;
        private ISdkService _sdkService;

        public SdkGuiService()
        {
            _configStore = ServiceLocator.GetService<ISdkConfigStore>();
            _sdkService = ServiceLocator.GetService<ISdkService>();
        }

        public SdkConfig GetSettings()
        {
            var ret = _configStore.Settings;
            // ApiVersion is set from the SDK service on every read, on the object the store
            // returns.
            ret.ApiVersion = _sdkService.GetApiVersion();
            return ret;
        }

        public void SaveSettings(SdkConfig settings)
        {
            // ConfigVersion and Enabled are copied from the stored settings, so a save from the
            // form leaves them unchanged.
            settings.ConfigVersion = _configStore.Settings.ConfigVersion;
            settings.Enabled = _configStore.Settings.Enabled;
            _configStore.Settings = settings;
        }

        public List<ClientInfo> GetActiveClients()
        {
            return _sdkService.GetClientInfos();
        }

        public void KickClients(string[] ids)
        {
            _sdkService.KickClients(ids);
        }

        /// <summary>
        /// Only Enabled changes. A new settings object is stored, so the SDK service sees the old
        /// and the new value and starts or stops its listener.
        /// </summary>
        public void EnableDisableSDK(bool isEnabled)
        {
            SdkConfig config = _configStore.Settings;
            // ApiVersion is not copied here; GetSettings fills it again on the next read.
            _configStore.Settings = new SdkConfig { Port = config.Port, Enabled = isEnabled, ConfigVersion = config.ConfigVersion, Header = config.Header };
        }
    }
}
