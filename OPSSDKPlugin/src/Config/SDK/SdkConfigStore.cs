/*
 * Persists SdkConfig through the shared AbstractConfigStore base and is exported for composition
 * as ISdkConfigStore. When a new configuration replaces the old one, it first raises a named
 * property change for Port if the port number differs, then passes both objects to the base
 * handler. A change to Enabled or any other field raises no named change here.
 */
using System.ComponentModel.Composition;
using GarmeNia.Settings;

namespace OPSSDKPlugin.Config.SDK
{
    [Export(typeof(ISdkConfigStore))]
    class SdkConfigStore : AbstractConfigStore<SdkConfig>, ISdkConfigStore
    {
        public struct PropertyChangeName
        {
            public const string Port = "Port";
        }

        protected override string LoggerName
        {
            get { return "OPSSDK"; }
        }

        protected override string ConfigName
        {
            get { return "SdkConfig"; }
        }

        protected override void OnConfigurationChanged(SdkConfig oldConfiguration, SdkConfig newConfiguration)
        {
            CheckPropertyChange(oldConfiguration, newConfiguration);
            base.OnConfigurationChanged(oldConfiguration, newConfiguration);
        }

        private void CheckPropertyChange(SdkConfig oldConfig, SdkConfig newConfig)
        {
            if (newConfig.Port != oldConfig.Port)
            {
                OnPropertyChanged(PropertyChangeName.Port);
            }
        }
    }
}
