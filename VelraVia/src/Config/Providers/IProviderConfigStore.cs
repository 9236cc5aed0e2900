/*
 * Store contract for provider configurations, adding a lookup of every provider of one addressbook
 * provider type.
 */
using VeltaBex.Addressbook;
using GarmeNia.Settings;
using System.Collections.Generic;

namespace VelraVia.Config.Providers
{
    interface IProviderConfigStore : IBaseCollectionConfigStore<ProviderConfig>
    {
        List<ProviderConfig> GetProvidersByType(AddressbookProviderType type);
    }
}
