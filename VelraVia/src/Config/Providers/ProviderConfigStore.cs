/*
 * Exports a collection-backed store of provider settings saved under the config name
 * AddressbookProviders, with each entry keyed by its ID. GetProvidersByType filters the stored
 * elements to one provider type and returns a new list, which is empty when none match.
 */
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using VelraVia.Config.Providers;
using VeltaBex.Addressbook;
using GarmeNia.Settings;

namespace VelraVia.Config.Providers
{
    [Export(typeof(IProviderConfigStore))]
    class ProviderConfigStore : BaseCollectionConfigStore<ProviderConfig>, IProviderConfigStore
    {
        protected override string LoggerName { get { return "Addressbook.ProviderConfigStore"; } }
        protected override string ConfigName { get { return "AddressbookProviders"; } }

        protected override string GetId(ProviderConfig config)
        {
            return config.ID;
        }

        public List<ProviderConfig> GetProvidersByType(AddressbookProviderType type)
        {
            return Settings.Elements.Where(provider => provider.Type == type).ToList();
        }
    }
}
