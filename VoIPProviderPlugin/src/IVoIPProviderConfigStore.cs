/*
 * Extends the collection config store with a query for the starting virtual extension number.
 */
using GarmeNia.Settings;
using VoIPProviderPlugin.Config;

namespace VoIPProviderPlugin
{
    public interface IVoIPProviderConfigStore : ICollectionConfigStore<VoIPProviderSettings, VoIPProviderConfig>
    {
        int GetStartVirtualExtensionNumber();
    }
}
