/*
 * Exported through MEF as the history service. It reads log entries through a LogReader created in
 * the constructor and can collapse consecutive repeats of the same message into one entry.
 */
using System.ComponentModel.Composition;
using ZenvoNo.History;
using VeltaBex.History;
using GarmeNia.Util.Log;
using System;

namespace ZenvoNo.Log
{
    [Export(typeof(IHistoryService))]
    class HistoryService : IHistoryService
    {
        private LogReader logReader;

        public HistoryService()
        {
            this.logReader = new LogReader();
        }

        public LogEntry[] GetLogEntries(string loggerName, string logLevel, string searchMessage, DateTime? fromDate, int limit, int currentPage, bool aggregateLog)
        {
            if(logReader == null)
            {
                return new LogEntry[0];
            }
            // Filtering and paging happen in the LogReader, and aggregation sees only the page
            // returned here, so repeats split across two pages stay separate.
            var logs = logReader.GetLogEntries(loggerName, logLevel, searchMessage, fromDate, limit, currentPage);

            if(aggregateLog)
            {
                return AggregateLog(logs);
            }
            return logs;
        }

        /// <summary>
        /// Collapses runs of adjacent equal messages: [A, A, B] becomes ["A (Repeated 2 times)",
        /// B], while [A, B, A] is left unchanged. The kept entry's Message is changed in place, so
        /// the caller's LogEntry objects are modified.
        /// </summary>
        private LogEntry[] AggregateLog(LogEntry[] logs)
        {
            if (logs.Length <= 1) return logs;
            LogEntry prevLog = null;
            int cnt = 0;
            var newLogs = new System.Collections.Generic.List<LogEntry>();
            for (int i = 0; i < logs.Length; i++)
            {
                LogEntry log = logs[i];
                if (prevLog != null && prevLog.Message == log.Message)
                {
                    cnt++;
                    // A run that reaches the end of the array has no later differing entry to
                    // flush it, so it is closed here.
                    if (i == logs.Length - 1)
                    {
                        prevLog.Message = (prevLog.Message ?? string.Empty) + " (Repeated " + (cnt + 1) + " times)";
                        newLogs.Add(prevLog);
                    }
                }
                else
                {
                    if (prevLog != null)
                    {
                        if (cnt > 0)
                        {
                            prevLog.Message = (prevLog.Message ?? string.Empty) + " (Repeated " + (cnt + 1) + " times)";
                        }
                        newLogs.Add(prevLog);
                    }
                    // A last entry that differs from the one before it is added here, because no
                    // later iteration would add it.
                    if (i == logs.Length - 1 && log != null)
                    {
                        newLogs.Add(log);
                    }
                    cnt = 0;
                    prevLog = log;
                }
                
            }
            return newLogs.ToArray();
        }
    }
}
