/*
 * Takes log events from the Ozeki VoIP SDK and keeps those that carry an included code, come from
 * an included logger name or are errors. The kept events go to a background thread through a
 * concurrent queue and a reset event. The worker writes each event to the log4net logger VoIPSDK.
 * Then, depending on the event's logger name, it saves session events as call-history entries and
 * extension events as log entries under the extension's user name. Append only queues, so the
 * database writes happen off the SDK's calling thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using log4net;
using Ozeki.Common.Logger;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.CallHistory;
using VeltaBex.GUI.Extension;
using GarmeNia.DAO;
using GarmeNia.ServiceLocator;
using GarmeNia.Util.Log;
using LogLevel = Ozeki.Common.Logger.LogLevel;
using LogConfig = Ozeki.Common.Logger.LogConfig;

namespace ZenvoNo.Log
{
    internal class VoIPSDKLogger : ILogger
    {
        private ICallManager _callManager;
        private IExtensionProviderManager _extensionProviderManager;
        private CallHistoryDao _callHistoryLogDao;
        private LogEntryDao _logEntryDao;

        private log4net.ILog _logger;
        private Thread _workThread;

        private ConcurrentQueue<LogEvent> _logEvents;
        private ManualResetEventSlim _eventLock;

        public LogConfig Config { get; private set; }
        public List<int> IncludedLogCodes { get; private set; }
        public List<string> IncludedLoggerNames { get; private set; }

        public VoIPSDKLogger()
        {
            _callManager = ServiceLocator.GetService<ICallManager>();
            _extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            _callHistoryLogDao = new CallHistoryDao();
            _logEntryDao = new LogEntryDao();

            _logger = LogManager.GetLogger("VoIPSDK");
            _logEvents = new ConcurrentQueue<LogEvent>();
            // Append sets it when an event is queued; the worker waits on it, drains the queue,
            // then resets it.
            _eventLock = new ManualResetEventSlim(initialState: false);

            // Error is the default level; PBX and media loggers are raised to Debug, RTP is set to
            // Warning, and network output is off.
            Config = new LogConfig(LogLevel.Error)
            {
                Enabled = true,
                PBXLogLevel = LogLevel.Debug,
                NetworkLogLevel = LogLevel.None,
                RTPLogLevel = LogLevel.Warning,
                MediaLogLevel = LogLevel.Debug,
            };

            // Empty by default, so no event passes on its code alone.
            IncludedLogCodes = new List<int>();

            IncludedLoggerNames = new List<string>();
            IncludedLoggerNames.Add("VoIPSDK.PBX.Extension.");
            IncludedLoggerNames.Add("VoIPSDK.Media.MPEG4Writer.");
            IncludedLoggerNames.Add("VoIPSDK.Media.VideoFormatSelector.");

            _workThread = new Thread(Log);
            // As a background thread it does not keep the process alive; its loop never ends.
            _workThread.IsBackground = true;
            _workThread.Start();
        }

        public void Append(LogEvent logEvent)
        {
            if (!LogNeeded(logEvent))
                return;

            _logEvents.Enqueue(logEvent);
            _eventLock.Set();
        }

        private void Log()
        {
            while(true)
            {
                _eventLock.Wait();

                LogEvent logEvent;
                // Everything queued so far is processed before the event is reset and the worker
                // waits again.
                while(_logEvents.TryDequeue(out logEvent))
                    InternalLog(logEvent);

                _eventLock.Reset();
            }
        }

        private void InternalLog(LogEvent logEvent)
        {
            // The event code is put into the worker thread's log4net context so appenders can
            // output it along with this message.
            log4net.ThreadContext.Properties["logCode"] = logEvent.EventCode;
            
            // Levels other than Debug, Error, Info and Warning are not written to log4net but
            // still go on to the history and extension steps.
            switch (logEvent.Level)
            {
                case LogLevel.Debug:
                    _logger.Debug(logEvent.Message);
                    break;
                case LogLevel.Error:
                    _logger.Error(logEvent.Message);
                    break;
                case LogLevel.Info:
                    _logger.Info(logEvent.Message);
                    break;
                case LogLevel.Warning:
                    _logger.Warn(logEvent.Message);
                    break;
            }
            
            AppendSessionToCallHistoryIfNeeded(logEvent);
            AppendToExtensionIfNeeded(logEvent);
        }

        private void AppendSessionToCallHistoryIfNeeded(LogEvent logEvent)
        {
            // Session logger names are not in IncludedLoggerNames, so with the default settings
            // only error-level session events reach this point.
            if (!logEvent.LoggerName.StartsWith("VoIPSDK.PBX.Session."))
                return;

            string sessionId = GetId(logEvent);
            if (sessionId == null) 
                return;

            ISession session = _callManager.SessionContainer.GetSession(sessionId);
            if (session == null) 
                return;

            string loggerLowerName = GetLoggerLowerName(logEvent);
            // Any parts of the logger name after the id are put in front of the message.
            string message = string.IsNullOrEmpty(loggerLowerName) ? logEvent.Message : $"{loggerLowerName}: {logEvent.Message}";

            CallHistoryLogEntry entry = new CallHistoryLogEntry(session, message);
            _callHistoryLogDao.Save(entry);
        }

        private void AppendToExtensionIfNeeded(LogEvent logEvent)
        {
            if (!logEvent.LoggerName.StartsWith("VoIPSDK.PBX.Extension."))
                return;

            string extensionId = GetId(logEvent);
            if (extensionId == null)
                return;

            // The extension id is mapped to a user name; events with no user name are not saved.
            string userName = _extensionProviderManager.GetLoggerName(extensionId);
            if(!string.IsNullOrEmpty(userName))
                _logEntryDao.Save(ParseLogEntryFromSdkLogEvent(logEvent, userName), userName);
        }
        
        private string GetId(LogEvent logEvent, int prefixCount = 3)
        {
            // Example: VoIPSDK.PBX.Extension.abc.2 splits into five parts, and with prefixCount 3
            // the method returns abc.
            string[] parts = logEvent.LoggerName.Split('.');
            if (parts.Length < prefixCount) 
                return null;
            
            return parts[prefixCount];
        }

        private string GetLoggerLowerName(LogEvent logEvent)
        {
            // Splitting into at most five parts keeps everything after the fourth dot together.
            // Example: VoIPSDK.PBX.Session.abc.1.x gives 1.x, and a name with fewer than five
            // parts gives null.
            string[] parts = logEvent.LoggerName.Split(new []{'.'}, 5);
            if (parts.Length >= 5)
                return parts[4];

            return null;
        }
        
        private bool LogNeeded(LogEvent logEvent)
        {
            if (IncludedLogCodes.Any(code => code == logEvent.EventCode))
                return true;

            // Included names may match anywhere in the logger name, unlike the prefix tests used
            // later.
            if (IncludedLoggerNames.Any(name => logEvent.LoggerName.IndexOf(name) != -1))
                return true;

            if (logEvent.Level == LogLevel.Error)
                return true;

            return false;
        }

        private LogEntry ParseLogEntryFromSdkLogEvent(LogEvent logEvent, string loggerName)
        {
            // The entry is stamped with the local time at which the worker handles the event, as a
            // DateTime and as an invariant-formatted string. Logger holds the extension's user
            // name, and Thread is always VoIPSDK.
            DateTime now = DateTime.Now;
            string time = now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            LogEntry logEntry = new LogEntry()
            {
                Level = logEvent.Level.ToString(),
                Logger = loggerName,
                Message = logEvent.Message,
                Thread = "VoIPSDK",
                Time = now,
                TimeString = time,
                LogCode = logEvent.EventCode,
            };
            return logEntry;
        }
    }
}
