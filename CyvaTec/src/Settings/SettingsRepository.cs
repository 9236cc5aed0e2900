/*
 * Process-wide holder of the watchdog configuration, kept in config.xml in the current directory.
 * It is loaded once when the singleton is created, and each Set replaces the value in memory and
 * rewrites the whole file.
 */
using System.IO;
using System.Xml.Serialization;
using ElriRio;

namespace CyvaTec.Settings
{
    class SettingsRepository
    {
        private static SettingsRepository instance = new SettingsRepository();
        private WatchdogConfig config;
        private string configFileName;

        private SettingsRepository()
        {
            configFileName = "config.xml";
            ReadConfig();
        }

        public WatchdogConfig Get()
        {
            return config;
        }

        public void Set(WatchdogConfig watchdogConfig)
        {
            config = watchdogConfig;
            WriteConfig();
        }

        public static SettingsRepository Instance
        {
            get { return instance; }
        }

        private void WriteConfig()
        {
            try
            {
                // Write errors are ignored, so Set still keeps the new value in memory when the
                // file cannot be written.
                using (var fs = File.Create(configFileName))
                {
                    XmlSerializer s = new XmlSerializer(typeof(WatchdogConfig));
                    s.Serialize(fs, config);
                }
            }
            catch
            {
            }

        }

        private void ReadConfig()
        {
            try
            {
                using (var fs = File.OpenRead(configFileName))
                {
                    XmlSerializer s = new XmlSerializer(typeof(WatchdogConfig));
                    config = (WatchdogConfig)s.Deserialize(fs);
                }
            }
            catch
            {
                // A missing or unreadable file falls back to a default configuration and writes it
                // out, so a first run leaves a config.xml behind.
                config = new WatchdogConfig();
                WriteConfig();
            }
        }

    }
}
