using GarmeNia.Settings;

namespace GarmeNia.Util.Log
{
    /// <summary>
    /// Log settings: level, network capture and SIP message logging.
    /// </summary>
    public class LogConfig : Configuration
    {
        public LogConfig()
        {
            LogLevel = LogLevel.Info;
        }

        public LogConfig(LogLevel logLevel, bool networkCaptureEnabled, bool sipLogEnabled)
        {
            LogLevel = logLevel;
            NetworkCaptureEnabled = networkCaptureEnabled;
            SIPLogEnabled = sipLogEnabled;
        }

        public LogLevel LogLevel { get; set; }

        public bool NetworkCaptureEnabled { get; set; }

        public bool SIPLogEnabled { get; set; }
    }

    public interface ILogConfigStore : IConfigStore<LogConfig>
    {
    }
}
