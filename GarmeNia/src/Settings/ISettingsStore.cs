/*
 * Writes and reads named settings objects, checks whether one exists, and copies one named setting
 * to another name.
 */
namespace GarmeNia.Settings
{
    public interface ISettingsStore
    {
        void WriteSettings<T>(T obj, string settingsName) where T : class;

        T ReadSettings<T>(string settingsName) where T : class, new();

        bool Exists(string settingsName);

        void CopySettings(string copyFromSettingsName, string copyToSettingsName);
    }
}
