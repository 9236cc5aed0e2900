using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO;

namespace GarmeNia.Settings
{
    /// <summary>
    /// Hands out one file settings store per name: the install's Settings folder, and a subfolder
    /// of it for each named store (config stores name theirs after their assembly).
    /// </summary>
    [Export(typeof(ISettingsManager))]
    public class SettingsManager : ISettingsManager
    {
        private readonly ConcurrentDictionary<string, ISettingsStore> stores = new ConcurrentDictionary<string, ISettingsStore>();

        private static string SettingsDirectory
        {
            get { return Path.Combine(LocationHelper.InstallDirectory, "Settings"); }
        }

        public ISettingsStore GetSettingsStore()
        {
            return stores.GetOrAdd(string.Empty, name => new FileSettingsStore(SettingsDirectory));
        }

        public ISettingsStore GetSettingsStore(string configStoreName)
        {
            return stores.GetOrAdd(configStoreName, name => new FileSettingsStore(Path.Combine(SettingsDirectory, name)));
        }
    }
}
