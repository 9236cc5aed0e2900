// Stand-in for the maker's SIP/media engine (VoIPSDK): network, logging and exception types
// (Ozeki.Network*, Ozeki.Common*). Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using System.IO;

namespace Ozeki.Network
{
    public enum TransportType { Udp, Tcp, Tls, UDP = Udp, TCP = Tcp, TLS = Tls }

    public class Endpoint
    {
        public Endpoint(string address, TransportType transport, int port) { Address = address; Transport = transport; Port = port; }
        public string Address { get; private set; }
        public int Port { get; private set; }
        public TransportType Transport { get; private set; }
        public override string ToString() { return Address + ":" + Port + " (" + Transport + ")"; }
    }
}

namespace Ozeki.Common.Exceptions
{
    public class VoIPException : Exception
    {
        public VoIPException(string message) : base(message) { }
    }
}

namespace Ozeki.Common.Logger
{
    /// <summary>Network is the most verbose level: a logger set to it gets every event.</summary>
    public enum LogLevel { None, Network, Debug, Info, Warning, Error }

    public class LogConfig
    {
        public LogConfig(LogLevel level) { PBXLogLevel = NetworkLogLevel = RTPLogLevel = MediaLogLevel = level; Enabled = true; }
        public bool Enabled { get; set; }
        public LogLevel PBXLogLevel { get; set; }
        public LogLevel NetworkLogLevel { get; set; }
        public LogLevel RTPLogLevel { get; set; }
        public LogLevel MediaLogLevel { get; set; }
    }

    public class LogEvent
    {
        public LogEvent(int eventCode, LogLevel level, string loggerName, string message)
        { EventCode = eventCode; Level = level; LoggerName = loggerName; Message = message; TimeStamp = DateTime.Now; }
        public int EventCode { get; private set; }
        public LogLevel Level { get; private set; }
        public string LoggerName { get; private set; }
        public string Message { get; private set; }
        public DateTime TimeStamp { get; private set; }
    }

    public interface ILogger
    {
        LogConfig Config { get; }
        void Append(LogEvent logEvent);
    }

    /// <summary>The engine's log: events written through Log go to every attached logger whose config lets them through.</summary>
    public static class Logger
    {
        static readonly List<KeyValuePair<ILogger, LogConfig>> loggers = new List<KeyValuePair<ILogger, LogConfig>>();
        static bool open;

        public static void Open() { lock (loggers) open = true; }
        public static void Close() { lock (loggers) { open = false; loggers.Clear(); } }
        public static void Attach(ILogger logger, LogConfig config) { lock (loggers) loggers.Add(new KeyValuePair<ILogger, LogConfig>(logger, config)); }

        public static void Log(int eventCode, LogLevel level, string loggerName, string message)
        {
            KeyValuePair<ILogger, LogConfig>[] targets;
            lock (loggers) { if (!open) return; targets = loggers.ToArray(); }
            var e = new LogEvent(eventCode, level, loggerName, message);
            foreach (var t in targets)
                if (t.Value.Enabled && level != LogLevel.None && t.Value.PBXLogLevel != LogLevel.None && level >= t.Value.PBXLogLevel) t.Key.Append(e);
        }
    }

    /// <summary>Writes log events as lines to a file.</summary>
    public class DefaultFileLogger : ILogger
    {
        readonly StreamWriter writer;
        public DefaultFileLogger(string path) { writer = new StreamWriter(path, true) { AutoFlush = true }; Config = new LogConfig(LogLevel.Debug) { Enabled = true }; }
        public LogConfig Config { get; private set; }
        public void Append(LogEvent e) { lock (writer) writer.WriteLine("{0:u} {1} {2} [{3}] {4}", e.TimeStamp, e.Level, e.EventCode, e.LoggerName, e.Message); }
        public void Close() { lock (writer) writer.Close(); }
    }
}
