using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GarmeNia.Util.Log;
using Xunit;

namespace GarmeNia.Tests
{
    public class LogEntryDaoTests
    {
        [Fact]
        public void EntriesAreFoundByPagedSearchAfterRestartAndTrimKeepsNewest()
        {
            string logger = "Extension." + Guid.NewGuid().ToString("N");
            var dao = new LogEntryDao(3);
            var start = DateTime.Now;
            for (int i = 0; i < 5; i++)
                dao.Save(new LogEntry { Level = "INFO", Logger = logger, Message = "call " + i, Time = start.AddSeconds(i) }, logger);
            dao.Save(new LogEntry { Level = "DEBUG", Logger = logger, Message = "other", Time = start.AddSeconds(9) }, logger);

            // A new application domain starts with nothing in memory, like a service restart.
            var restarted = AppDomain.CreateDomain("restart", null, AppDomain.CurrentDomain.SetupInformation);
            restarted.SetData("logger", logger);
            restarted.DoCallBack(ReadSecondPage);
            Assert.Equal("call 2,call 1", restarted.GetData("page"));
            AppDomain.Unload(restarted);

            dao.TrimTables();
            var all = new LogEntryDao().PaginateByConditions(logger, new List<Expression<Func<LogEntry, bool>>>(), 10, 0, null, false);
            Assert.Equal(new[] { "other", "call 4", "call 3" }, all.Select(e => e.Message));
        }

        private static void ReadSecondPage()
        {
            var conditions = new List<Expression<Func<LogEntry, bool>>> { e => e.Message.Contains("call") };
            var page = new LogEntryDao().PaginateByConditions((string)AppDomain.CurrentDomain.GetData("logger"), conditions, 2, 1, null, false);
            AppDomain.CurrentDomain.SetData("page", string.Join(",", page.Select(e => e.Message)));
        }
    }
}
