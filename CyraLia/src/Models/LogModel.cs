using System.Collections.Generic;

namespace CyraLia.Models
{
    /// <summary>
    /// Log page: the logger shown and, for file logs, the lines read.
    /// </summary>
    public class LogModel
    {
        public LogModel()
        {
            LogEntries = new List<string>();
        }

        public string Header { get; set; }
        public string LoggerName { get; set; }
        public bool ShowLoggerName { get; set; }
        public string DefaultLogLevel { get; set; }
        public bool DisplayRawLog { get; set; }
        public List<string> LogEntries { get; private set; }
    }
}
