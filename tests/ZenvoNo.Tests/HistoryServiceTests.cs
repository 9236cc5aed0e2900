using System;
using System.Linq;
using GarmeNia.ServiceLocator;
using GarmeNia.Util.Log;
using VeltaBex.History;
using Xunit;

namespace ZenvoNo.Tests
{
    public class HistoryServiceTests
    {
        [Fact]
        public void LogQueryFiltersByLevelAndTextAndMergesNeighbouringRepeats()
        {
            Pbx.Start(new[] { typeof(global::ZenvoNo.Log.HistoryService) });
            string logger = "ZenvoNo.History." + Guid.NewGuid().ToString("N");
            var dao = new LogEntryDao();
            var start = DateTime.Now.AddMinutes(-1);
            var rows = new[] { "DEBUG noise", "INFO Registered 101", "WARN Line 9001 down", "WARN Line 9001 down", "ERROR Line 9001 down", "INFO registered 102" };
            for (int i = 0; i < rows.Length; i++)
            {
                var parts = rows[i].Split(new[] { ' ' }, 2);
                dao.Save(new LogEntry { Level = parts[0], Logger = logger, Message = parts[1], Time = start.AddSeconds(i) }, logger);
            }
            var history = ServiceLocator.GetService<IHistoryService>();

            Assert.Equal(new[] { "Line 9001 down (Repeated 3 times)" },
                history.GetLogEntries(logger, "warn", null, null, 10, 0, true).Select(e => e.Message));
            Assert.Equal(new[] { "registered 102", "Registered 101" },
                history.GetLogEntries(logger, "info", "REGISTERED", null, 10, 0, false).Select(e => e.Message));
            // The text is also found in the logger name, so every level comes back.
            Assert.Equal(new[] { "registered 102", "Line 9001 down (Repeated 3 times)", "Registered 101", "noise" },
                history.GetLogEntries(logger, "debug", logger.ToUpper(), null, 10, 0, true).Select(e => e.Message));
        }
    }
}
