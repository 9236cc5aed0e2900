/*
 * Process-wide singleton log that echoes each message to the console, keeps the latest entries in
 * a bounded in-memory queue and raises LogReceived for each one. The queue is loaded from log.xml
 * when the instance is created, and a timer writes it back to that file once a minute, so the file
 * holds a snapshot at most a minute old.
 */
using System;
using ElriRio.Log;
using ElriRio.Util;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Xml.Serialization;

namespace CyvaTec.Log
{
    public class Logger
    {
        /// <summary>
        /// Created by the static initializer, so log.xml is read the first time any code touches
        /// Logger.
        /// </summary>
        private static Logger logger = new Logger();
        private Queue<LogEntry> lastLogEntries;
        private object sync;
        private Timer timer;
        private string xmlFileName;
        private int maxLogEntry;

        private Logger()
        {
            sync = new object();
            lastLogEntries = new Queue<LogEntry>();
            xmlFileName = "log.xml";
            maxLogEntry = 1000;

            // Replaces the empty queue with entries saved by a previous run; a missing or
            // unreadable file gives an empty queue.
            lastLogEntries = new Queue<LogEntry>(ReadLogEntries());

            timer = new Timer(60 * 1000);
            timer.Elapsed += timer_Elapsed;
            timer.Start();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            WriteLogEntries();
        }

        public event ElriRio.Util.EventHandler<LogEntry> LogReceived;

        /// <summary>
        /// Writes a plain-text copy, one line of time and message per entry with the oldest first;
        /// any I/O error is ignored.
        /// </summary>
        public void CreateLog(string path)
        {
            try
            {
                using (StreamWriter w = File.CreateText(path))
                {
                    foreach (var logEntry in GetLastLogEntries())
                    {
                        w.WriteLine("{0} - {1}", logEntry.DateTime, logEntry.Message);
                    }
                }
            }
            catch
            {
            }
        }

        public List<LogEntry> GetLastLogEntries()
        {
            lock (sync)
            {
                // Returns a copy taken under the lock, so callers can enumerate it while other
                // threads keep logging.
                return new List<LogEntry>(lastLogEntries);
            }
        }

        public void Log(string message)
        {
            Console.WriteLine(message);
            var logEntry = new LogEntry
                {
                    DateTime = DateTime.Now,
                    LogLevel = LogLevel.Information,
                    Message = message
                };

            AddToQueue(logEntry);
            // Copying the delegate means a handler removed after the null check cannot cause a
            // null reference; handlers run on the caller's thread, outside the lock.
            var temp = LogReceived;
            if (temp != null)
            {
                temp(this, logEntry);
            }
        }

        private void AddToQueue(LogEntry logEntry)
        {
            lock (sync)
            {
                // Trims before adding, so the queue holds up to 1001 entries: at 1000 nothing is
                // removed and the add makes 1001, and each later add first drops the oldest.
                while (lastLogEntries.Count > maxLogEntry)
                {
                    lastLogEntries.Dequeue();
                }
                lastLogEntries.Enqueue(logEntry);
            }
        }

        public void LogFormat(string format, params object[] parameters)
        {
            Log(string.Format(format, parameters));
        }

        public static Logger Instance
        {
            get { return logger; }
        }

        private void WriteLogEntries()
        {
            try
            {
                // File.Create truncates log.xml on each tick and replaces it with the full current
                // snapshot; errors are ignored and the next tick tries again.
                using (var fs = File.Create(xmlFileName))
                {
                    XmlSerializer s = new XmlSerializer(typeof(List<LogEntry>));
                    s.Serialize(fs, GetLastLogEntries());
                }
            }
            catch
            {
            }

        }

        private List<LogEntry> ReadLogEntries()
        {
            try
            {
                using (var fs = File.OpenRead(xmlFileName))
                {
                    XmlSerializer s = new XmlSerializer(typeof(List<LogEntry>));
                    return (List<LogEntry>)s.Deserialize(fs);
                }
            }
            catch
            {
            }
            return new List<LogEntry>();
        }
    }
}
