/*
 * Gets the default settings store, or a store by name.
 */
namespace GarmeNia.Settings
{
    public interface ISettingsManager
    {
        ISettingsStore GetSettingsStore();
        ISettingsStore GetSettingsStore(string configStoreName);
    }
}
