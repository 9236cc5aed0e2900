/*
 * Writes Ozeki VoIP SDK log events from RTP media-channel, PBX call and PBX session loggers into
 * sdkcall.log under the packet-log directory, but only while network capture is switched on in the
 * log configuration. The log-config settings-changed handler drives everything. Turning capture on
 * raises the SDK levels in Config and opens a new file logger; turning it off sets them back to
 * None and closes the file. Append drops every event while no file logger is open, and otherwise
 * keeps only events whose logger name starts with an allowed prefix.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ozeki.Common.Logger;
using Ozeki.VoIP.PBX.Session;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util.Log;
using LogLevel = Ozeki.Common.Logger.LogLevel;

namespace ZenvoNo.Log
{
    class VoIPSDKFileLogger : Ozeki.Common.Logger.ILogger
    {
        private string _fileName = "sdkcall.log";
        private ILogConfigStore _logConfigStore;
        private ILocationHelper _locationHelper;
        private string _filePath;
        private bool _captureEnabled;
        private DefaultFileLogger _fileLogger;
        private List<string> _allowedLoggerNames;

        public Ozeki.Common.Logger.LogConfig Config { get; private set; }

        public VoIPSDKFileLogger()
        {
            // Every SDK level starts at None, so nothing is produced until capture is enabled.
            Config = new Ozeki.Common.Logger.LogConfig(LogLevel.None);
            _logConfigStore = ServiceLocator.GetService<ILogConfigStore>();
            _locationHelper = ServiceLocator.GetService<ILocationHelper>();
            _logConfigStore.SettingsChanged += ConfigStore_SettingsChanged;
            string installDirecoryLocation = _locationHelper.GetInstallDirecoryLocation();
            _filePath = Path.Combine(installDirecoryLocation, GarmeNia.Util.Log.LogPathHelper.GetPacketLogPath());
            
            // The packet-log directory under the install directory is created up front, so the
            // file logger can be opened in it later.
            if (!Directory.Exists(_filePath))
                Directory.CreateDirectory(_filePath);

            //LoggerName: VoIPSDK.PBX.Session.9cb21685-d714-446d-a795-d298e92b2dd2.198
            _allowedLoggerNames = new List<string>();
            // Entries are matched as prefixes; this one has no trailing dot, so any logger name
            // that begins with it counts.
            _allowedLoggerNames.Add("VoIPSDK.RTP.MediaChannel");
            _allowedLoggerNames.Add("VoIPSDK.PBX.Calls.");
            _allowedLoggerNames.Add("VoIPSDK.PBX.Session.");
        }

        public void Append(LogEvent logEvent)
        {
            if(_fileLogger == null)
                return;

            bool required = LogRequired(logEvent);
            if(!required)
                return;

            _fileLogger.Append(logEvent);
        }

        private bool LogRequired(LogEvent logEvent)
        {
            foreach (string name in _allowedLoggerNames)
            {
                if (logEvent.LoggerName.StartsWith(name))
                    return true;
            }

            return false;
        }

        private void ConfigStore_SettingsChanged(object sender, ConfigurationChangedEventArgs<GarmeNia.Util.Log.LogConfig> configurationChangedEventArgs)
        {
            // The handler acts only when NetworkCaptureEnabled actually differs between the old
            // and new config; other setting changes are ignored.
            if (configurationChangedEventArgs.OldConfig.NetworkCaptureEnabled ==
                configurationChangedEventArgs.NewConfig.NetworkCaptureEnabled)
                return;

            if(configurationChangedEventArgs.NewConfig.NetworkCaptureEnabled)
            {
                Config.RTPLogLevel = LogLevel.Network;
                Config.PBXLogLevel = LogLevel.Network;
                Config.NetworkLogLevel = LogLevel.Warning;

                // Any open file logger is closed before a new one is created on the same path.
                if (_fileLogger != null)
                {
                    _fileLogger.Close();
                    _fileLogger = null;
                }

                string filePath = Path.Combine(_filePath, _fileName);
                _fileLogger = new DefaultFileLogger(filePath);
                _captureEnabled = true;
            }
            else
            {
                if(_captureEnabled)
                {
                    Config.RTPLogLevel = LogLevel.None;
                    Config.PBXLogLevel = LogLevel.None;
                    Config.NetworkLogLevel = LogLevel.None;

                    if (_fileLogger != null)
                    {
                        _fileLogger.Close();
                        _fileLogger = null;
                    }
                    _captureEnabled = true;
                }
            }
        }
    }
}
