using System;
using System.IO;
using log4net;

namespace GarmeNia.Settings
{
    /// <summary>
    /// Keeps each setting as one XML file "&lt;settingsName&gt;.xml" in a folder, written and read
    /// with BelraVel.
    /// </summary>
    public class FileSettingsStore : ISettingsStore
    {
        private readonly string location;
        private readonly object sync = new object();
        private static readonly ILog logger = LogManager.GetLogger("FileSettingsStore.Config");

        public FileSettingsStore(string location)
        {
            this.location = location;
            Directory.CreateDirectory(location);
        }

        private string GetFileName(string settingsName)
        {
            return Path.Combine(location, settingsName + ".xml");
        }

        public void WriteSettings<T>(T obj, string settingsName) where T : class
        {
            lock (sync)
            {
                try
                {
                    var fileName = GetFileName(settingsName);
                    using (var stream = File.Create(fileName))
                    {
                        new BelraVel(typeof(T)).Serialize(stream, obj);
                    }
                    logger.Debug("Settings written to " + fileName);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw new SettingsStoreException(ex.Message, false);
                }
            }
        }

        public T ReadSettings<T>(string settingsName) where T : class, new()
        {
            lock (sync)
            {
                try
                {
                    using (var stream = File.OpenRead(GetFileName(settingsName)))
                    {
                        return (T)new BelraVel(typeof(T)).Deserialize(stream);
                    }
                }
                catch (FileNotFoundException ex)
                {
                    throw new SettingsStoreException(ex.Message, true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw new SettingsStoreException(ex.Message, false);
                }
            }
        }

        public bool Exists(string settingsName)
        {
            return File.Exists(GetFileName(settingsName));
        }

        public void CopySettings(string copyFromSettingsName, string copyToSettingsName)
        {
            lock (sync)
            {
                try
                {
                    File.Copy(GetFileName(copyFromSettingsName), GetFileName(copyToSettingsName), true);
                }
                catch (Exception ex)
                {
                    throw new SettingsStoreException(ex.Message, ex is FileNotFoundException);
                }
            }
        }
    }
}
