/*
 * Receives log4net events on the caller's thread and queues them, and one background thread drains
 * the queue and writes each event to one of three size-rolled files. Append filters by threshold,
 * caps the queue and signals a reset event. The worker waits on that signal and calls WriteLog,
 * which picks the file by logger-name prefix. The constructor builds and activates all three file
 * appenders before it starts the worker.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using GarmeNia.Util.Log;

namespace GarmeNia.Util.Log4Net
{
    /// <summary>
    /// Appender put the log in to different file.
    /// </summary>
	public class SeparateFileAppender : AppenderSkeleton
	{
		private ManualResetEventSlim manualResetEvent;

		private Thread workerThread;

		private ConcurrentQueue<LoggingEvent> logingEvents;
         
        private RollingFileAppender systemLogAppender;

        private RollingFileAppender mongoLogAppender;

        private RollingFileAppender iisLogAppender;

		public SeparateFileAppender()
		{
			systemLogAppender = CreateAppender(LogPathHelper.GetSystemLogPath("log"),false,100);
			mongoLogAppender = CreateAppender(LogPathHelper.GetSystemLogPath("Mongo"), false, 100);
		    iisLogAppender = CreateAppender(LogPathHelper.GetSystemLogPath("IIS"), false, 100);
		    logingEvents = new ConcurrentQueue<LoggingEvent>();
			workerThread = new Thread(Worker) {IsBackground = true};
			manualResetEvent = new ManualResetEventSlim(false);

			workerThread.Start();
		}

		private void Worker(object obj)
		{
			while (true)
			{
				manualResetEvent.Wait();
				// Resetting before draining means an event enqueued while WriteLog runs sets the
				// signal again, so that event is written on the next pass instead of waiting for a
				// later Append.
				manualResetEvent.Reset();
				WriteLog();
			}
		}

		protected override void Append(LoggingEvent loggingEvent)
		{
			if (this.Threshold != null && this.Threshold.Value > loggingEvent.Level.Value)
			{
				return;
			}

			// When more than 500000 events are waiting, the oldest are dequeued and lost, which
			// keeps memory bounded.
			while (logingEvents.Count > 500000)
			{
				LoggingEvent discardedEvent;
				logingEvents.TryDequeue(out discardedEvent);
			}

			logingEvents.Enqueue(loggingEvent);
			manualResetEvent.Set();         
		}

		private void WriteLog()
		{
			LoggingEvent loggingEvent;
			while (logingEvents.TryDequeue(out loggingEvent))
			{
                // The prefix decides the file: System.MongoDB goes to the Mongo log, System.IIS
                // goes to the IIS log, and everything else goes to the system log, including
                // events with no logger name.
                if (loggingEvent.LoggerName != null && loggingEvent.LoggerName.StartsWith("System.MongoDB"))
                {
                    this.mongoLogAppender.DoAppend(loggingEvent);
                    continue;
                }
                else if (loggingEvent.LoggerName != null && loggingEvent.LoggerName.StartsWith("System.IIS"))
                {
                    this.iisLogAppender.DoAppend(loggingEvent);
                    continue;
                }
                else
                {
                    this.systemLogAppender.DoAppend(loggingEvent);
                    continue;
                }
			}
		}

		private RollingFileAppender CreateAppender(string logfilePath, bool minimalContent,int logFileSizeMb)
		{
			ILayout layout;
			if (minimalContent)
			{
				layout = new PatternLayout("%date{yyyy-MM-dd HH:mm:ss} %-8level %message%newline");
			}
			else
			{
				layout = new PatternLayout("%date{yyyy-MM-dd HH:mm:ss} [%thread] %-8level %-20logger %message%newline");
			}

			// Each file rolls at logFileSizeMb and keeps one backup, so 100 gives "100MB".
			// MinimalLock holds the file only while writing.
			var fileAppender = new RollingFileAppender
			{
			    Threshold = Level.Debug,
				File = logfilePath,
				MaxSizeRollBackups = 1,
				MaximumFileSize = logFileSizeMb + "MB",
				RollingStyle = RollingFileAppender.RollingMode.Size,
				ImmediateFlush = true,
				StaticLogFileName = true,
				AppendToFile = true,
				Layout = layout,
				LockingModel = new FileAppender.MinimalLock()                
			};
			 
			// These settings take effect only after ActivateOptions.
			fileAppender.ActivateOptions();

			return fileAppender;
		}                
	}
}
