/*
 * log4net appender that queues log events and writes them to a database through LogEntryDao on a
 * dedicated background thread. Append filters each event, enqueues it and signals a
 * ManualResetEventSlim. The worker waits for that signal, trims tables when the ten-minute timer
 * has asked for it, then drains the queue. The queue, the trim flag and the signal are shared by
 * log4net's calling threads, the timer thread and the worker.
 */
using log4net;
using log4net.Appender;
using log4net.Core;
using GarmeNia.Util.Log;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using System.Timers;

namespace GarmeNia.Util.Log4Net
{
    public class MongoDbAppender : AppenderSkeleton
    {
        private LogEntryDao dao;
        private Thread workerThread;
        private ConcurrentQueue<LogEntry> logEntires;
        private ManualResetEventSlim manualResetEvent;
        private System.Timers.Timer timer;
        private bool trimRequired;
        IDbLogConfigurator dbLogConfig;
        public MongoDbAppender()
        {
            manualResetEvent = new ManualResetEventSlim(false);
            logEntires = new ConcurrentQueue<LogEntry>();
            dao = new LogEntryDao();
            // 10 * 60 * 1000 ms is ten minutes. Each elapse only sets a flag and wakes the worker,
            // so trimming runs on the worker thread rather than the timer's.
            timer = new System.Timers.Timer(10 * 60 * 1000);
            timer.AutoReset = true;
            timer.Elapsed += timer_Elapsed;
            workerThread = new Thread(Worker);
            workerThread.IsBackground = true;
            timer.Start();
            workerThread.Start();
        }


        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            trimRequired = true;
            manualResetEvent.Set();
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            // Events from these two loggers are dropped and never reach the database.
            if (loggingEvent.LoggerName == "System.IIS" || loggingEvent.LoggerName == "System.MongoDB")
            {
                return;
            }

            // Restrict maximum log entries collection size
            while (logEntires.Count > 500000)
            {
                // Once more than 500000 entries are waiting, the oldest are discarded, for example
                // while the database is not ready and nothing drains the queue.
                LogEntry unused;
                logEntires.TryDequeue(out unused);
            }

            LogEntry log = ParseLogentryFromEvent(loggingEvent);

            if (dbLogConfig != null)
            {
                // Entries whose code is listed as excluded are dropped after parsing; without a
                // configurator, every code is kept.
                foreach (int e in dbLogConfig.ExcludedLogCodes)
                {
                    if (e == log.LogCode)
                        return;
                }
            }
            logEntires.Enqueue(log);

            manualResetEvent.Set();
        }

        private void Worker(object obj)
        {
            while (true)
            {
                manualResetEvent.Wait();
                // Resetting before draining means an event enqueued during the drain sets the
                // signal again and triggers another pass.
                manualResetEvent.Reset();
                TrimTablesIfNeeeded();
                WriteLogs();
            }
        }
        private void TrimTablesIfNeeeded()
        {
            if (trimRequired)
            {
                dao.TrimTables();
                trimRequired = false;
            }
        }
        private void WriteLogs()
        {
            // While the database is not ready, entries stay queued until a later signal finds it
            // ready.
            if (!dao.IsReady)
            {
                return;
            }

            LogEntry log;
            while (logEntires.TryDequeue(out log))
            {

                dao.Save(log);
                // Besides the main save, entries from loggers with these prefixes are also saved
                // under their logger name, and Addressbook entries under "Addressbook".
                if (!string.IsNullOrEmpty(log.Logger))
                {
                    if (log.Logger.StartsWith("Extension") || log.Logger.StartsWith("OutsideLine") || log.Logger.StartsWith("SDKService") || log.Logger.StartsWith("DradaRia") || log.Logger.StartsWith("CallRecordingService"))
                    {
                            dao.Save(log, log.Logger);
                    }
                }
                if (log.Logger != null && log.Logger.StartsWith("Addressbook"))
                {
                    dao.Save(log,"Addressbook");
                }
            }
        }

        private LogEntry ParseLogentryFromEvent(LoggingEvent loggingEvent)
        {
            // The code comes from the log4net thread-context property "logCode" and must be a
            // boxed int for the cast; when absent it is 0.
            var code = log4net.ThreadContext.Properties["logCode"];
            int logCode = 0;
            if (code != null)
            {
                logCode = (int)code;
            }

            // Besides the timestamp, the time is stored as invariant-culture text with millisecond
            // precision.
            var logEntry = new LogEntry()
            {
                Level = loggingEvent.Level.Name,
                Logger = loggingEvent.LoggerName,
                Message = loggingEvent.RenderedMessage,
                Thread = loggingEvent.ThreadName,
                Time = loggingEvent.TimeStamp,
                TimeString = loggingEvent.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                LogCode = logCode,
            };

            return logEntry;
        }

        public void SetDbLogConfigurator(IDbLogConfigurator dbLogConfigurator)
        {
            dbLogConfig = dbLogConfigurator;
        }
    }


}
