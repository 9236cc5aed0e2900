/*
 * Stores the collection of VoIP provider configurations under a fixed config name and keys each
 * entry by its ID. It also passes the settings' start of the virtual extension number range
 * through the store interface.
 */
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace VoIPProviderPlugin.Config
{
    [Export(typeof(IVoIPProviderConfigStore))]
    class VoIPProviderConfigStore : AbstractCollectionConfigStore<VoIPProviderSettings, VoIPProviderConfig>, IVoIPProviderConfigStore
    {
        protected override string ConfigName
        {
            get { return "VoIPProviderSettings"; }
        }

        protected override string LoggerName
        {
            get { return "VoIPProviderPlugin.VoipProviderConfigStore"; }
        }

        protected override string GetId(VoIPProviderConfig config)
        {
            return config.ID;
        }

        public int GetStartVirtualExtensionNumber()
        {
            return Settings.VirtualExtensionNumberStart;
        }
    }
}
