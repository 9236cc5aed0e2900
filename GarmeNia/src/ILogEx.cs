using System;
using System.Collections.Concurrent;
using log4net;

namespace GarmeNia
{
    /// <summary>
    /// Log codes: each part registers a text and a level per code; LogWithCode writes that text
    /// with the code in the log4net thread context property "logCode" (read by MongoDbAppender).
    /// </summary>
    public static class ILogEx
    {
        private enum CodeLevel { Debug, Info, Warn, Error }

        private static readonly ConcurrentDictionary<int, Tuple<CodeLevel, string>> codes = new ConcurrentDictionary<int, Tuple<CodeLevel, string>>();

        public static void RegisterDebugCode(object code, string format) { codes[Convert.ToInt32(code)] = Tuple.Create(CodeLevel.Debug, format); }

        public static void RegisterInfoCode(object code, string format) { codes[Convert.ToInt32(code)] = Tuple.Create(CodeLevel.Info, format); }

        public static void RegisterWarnCode(object code, string format) { codes[Convert.ToInt32(code)] = Tuple.Create(CodeLevel.Warn, format); }

        public static void RegisterErrorCode(object code, string format) { codes[Convert.ToInt32(code)] = Tuple.Create(CodeLevel.Error, format); }

        public static string GetLogMessage(object code, params object[] args)
        {
            Tuple<CodeLevel, string> entry;
            if (!codes.TryGetValue(Convert.ToInt32(code), out entry))
                return string.Format("[{0}] {1}", code, string.Join(", ", args ?? new object[0]));
            return args == null || args.Length == 0 ? entry.Item2 : string.Format(entry.Item2, args);
        }

        public static void LogWithCode(this ILog logger, object code, params object[] args)
        {
            int logCode = Convert.ToInt32(code);
            Tuple<CodeLevel, string> entry;
            var level = codes.TryGetValue(logCode, out entry) ? entry.Item1 : CodeLevel.Info;
            var message = GetLogMessage(code, args);
            ThreadContext.Properties["logCode"] = logCode;
            try
            {
                switch (level)
                {
                    case CodeLevel.Debug: logger.Debug(message); break;
                    case CodeLevel.Info: logger.Info(message); break;
                    case CodeLevel.Warn: logger.Warn(message); break;
                    default: logger.Error(message); break;
                }
            }
            finally
            {
                ThreadContext.Properties.Remove("logCode");
            }
        }
    }
}
