/*
 * Process-wide in-memory log. Instance is the single shared object, and the Debug, Info, Warning
 * and Error methods format their message and append a timestamped entry to a concurrent queue.
 * Each append raises LogMessageAdded and then drops the oldest entry once the count passes Limit,
 * so GetLog returns roughly the latest 200 entries, one per line.
 */
using System.Collections.Concurrent;
using System;
using System.Diagnostics;
using System.Text;

namespace PeltaRen.Model.Util
{
    public sealed class Logger
    {
        private const int Limit = 200;

        public static Logger Instance = new Logger();

        public event EventHandler LogMessageAdded;

        private readonly ConcurrentQueue<LogEntry> _entries;

        private Logger()
        {
            _entries = new ConcurrentQueue<LogEntry>();
        }

        /// <summary>
        /// Enumerating a ConcurrentQueue walks a snapshot, so entries added meanwhile do not break
        /// the loop.
        /// </summary>
        public string GetLog()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var entry in _entries)
            {
                builder.Append(entry.ToString())
                .Append(Environment.NewLine);
            }
            return builder.ToString();
        }

        /// <summary>
        /// message is a composite format string, so literal braces in it must be doubled or
        /// string.Format throws.
        /// </summary>
        public void Debug(string message, params object[] args)
        {
            Log(LogLevel.Debug, string.Format(message, args));
        }

        public void Error(string message, params object[] args)
        {
            Log(LogLevel.Error, string.Format(message, args));
        }

        public void Warning(string message, params object[] args)
        {
            Log(LogLevel.Warning, string.Format(message, args));
        }

        public void Info(string message, params object[] args)
        {
            Log(LogLevel.Info, string.Format(message, args));
        }

        private void Log(LogLevel level, string message)
        {
            LogEntry entry = new LogEntry(level, message);
            _entries.Enqueue(entry);

            OnLogMessageAdded(EventArgs.Empty);

            // Example: the 201st entry makes Count 201, so the oldest one is dequeued, bringing it
            // back to 200. Handlers have already run before this trim.
            if (_entries.Count > Limit)
            {
                LogEntry discard;
                _entries.TryDequeue(out discard);
            }
        }

        private void OnLogMessageAdded(EventArgs e)
        {
            var handler = LogMessageAdded;
            if (handler != null) handler(this, e);
        }

        private enum LogLevel
        {
            Debug,
            Info,
            Warning,
            Error,
        }

        private class LogEntry
        {
            private string TimeStamp { get; set; }
            private LogLevel Level { get; set; }
            private string Message { get; set; }

            public LogEntry(LogLevel level, string message)
            {
                TimeStamp = DateTime.Now.ToString("HH:mm:ss");
                Level = level;
                Message = message;
            }

            public override string ToString()
            {
                // Outer spaces and line breaks are trimmed and inner CRLF pairs become spaces,
                // keeping each entry on one line of GetLog.
                return string.Format("{0}: {1} - {2}", TimeStamp, Level, 
                    Message.Trim(' ', '\r', '\n').Replace("\r\n", " "));
            }
        }
    }
}
