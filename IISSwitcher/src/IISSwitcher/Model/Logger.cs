/*
 * Process-wide log buffer. The single Instance keeps timestamped entries in a concurrent queue,
 * raises LogMessageAdded after each one and renders the retained entries as text through GetLog.
 * Debug, Info, Warning and Error each format their message with String.Format and pass it to Log.
 */
using System;
using System.Collections.Concurrent;
using System.Text;

namespace IISSwitcher.Model
{
    public sealed class Logger
    {
        private const int Limit = 200;
        public event EventHandler LogMessageAdded;

        /// <summary>
        /// Shared by ProcessWrapper, IISSwitcher and MainViewModel; the private constructor makes
        /// this the only instance.
        /// </summary>
        public static Logger Instance = new Logger();
        private ConcurrentQueue<LogEntry> _entries;

        private Logger()
        {
            _entries = new ConcurrentQueue<LogEntry>();
        }

        public string GetLog()
        {
            StringBuilder logMessageBuilder = new StringBuilder();
            foreach (LogEntry entry in _entries)
            {
                logMessageBuilder.Append(entry).Append(Environment.NewLine);
            }
            return logMessageBuilder.ToString();
        }

        public void Debug(String message, params object[] args)
        {
            Log(LogLevel.Debug, String.Format(message, args));
        }

        public void Error(String message, params object[] args)
        {
            Log(LogLevel.Error, String.Format(message, args));
        }

        public void Warning(String message, params object[] args)
        {
            Log(LogLevel.Warning, String.Format(message, args));
        }

        public void Info(String message, params object[] args)
        {
            Log(LogLevel.Info, String.Format(message, args));
        }

        private void Log(LogLevel level, String message)
        {
            var logEntry = new LogEntry(level, message);
            _entries.Enqueue(logEntry);

            OnLogMessageAdded(EventArgs.Empty);

            // Trimming runs after the event, so a listener can briefly see 201 entries. With Limit
            // at 200, the 201st enqueue makes Count 201 and drops the oldest entry, bringing the
            // count back to 200.
            if (_entries.Count > Limit)
            {
                LogEntry entry;
                _entries.TryDequeue(out entry);
            }
        }

        private void OnLogMessageAdded(EventArgs e)
        {
            // Copying the delegate first keeps a handler removed on another thread from turning it
            // null between the check and the call.
            var handler = LogMessageAdded;
            if (handler != null)
                handler(this, e);
        }

        private class LogEntry
        {
            private string TimeStamp { get; set; }
            private LogLevel Level { get; set; }

            private String Message { get; set; }

            public LogEntry(LogLevel level, String message)
            {
                TimeStamp = DateTime.Now.ToString("HH:mm:ss");
                Level = level;
                Message = message;
            }

            public override string ToString()
            {
                // Strips outer spaces and line breaks, then folds inner CRLF pairs into spaces, so
                // the message " a\r\nb\r\n" at level Info prints as "HH:mm:ss: Info - a b".
                return String.Format("{0}: {1} - {2}", TimeStamp, Level, Message.Trim(' ', '\r', '\n').Replace("\r\n", " "));
            }
        }

        private enum LogLevel
        {
            Debug, Info, Warning, Error
        }
    }
}
