/*
 * Builds filter expressions over stored log entries and asks LogEntryDao for one page of matches.
 * The level, text and start-date filters are each optional, and a null page from the DAO becomes
 * an empty array.
 */
using GarmeNia.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZenvoNo.History
{
    internal class LogReader
    {
        private LogEntryDao _dao;

        public LogReader()
        {
            _dao = new LogEntryDao();
        }

        public LogEntry[] GetLogEntries(String loggerName, String logLevel, String searchMessage, DateTime? fromDate, int limit, int currentPage)
        {
            List<Expression<Func<LogEntry, bool>>> conditions = new List<Expression<Func<LogEntry, bool>>>();

            // A null, empty, "debug" or unlisted level adds no level filter, so every level
            // passes.
            if (!string.IsNullOrEmpty(logLevel) && logLevel != "debug")
            {
                switch(logLevel)
                {
                    // Each level keeps itself and every more severe level; for example "warn"
                    // keeps ERROR and WARN but drops INFO.
                    case "info":
                        conditions.Add(item => item.Level.Equals("ERROR") || item.Level.Equals("WARN") || item.Level.Equals("INFO"));
                        break;
                    
                    case "warn":
                        conditions.Add(item => item.Level.Equals("ERROR") || item.Level.Equals("WARN"));
                        break;

                    case "error":
                        conditions.Add(item => item.Level.Equals("ERROR"));
                        break;
                }
                
            }

            if (!string.IsNullOrEmpty(searchMessage))
            {
                // Case-insensitive match against either the message text or the logger name.
                conditions.Add(item => item.Message.ToLower().Contains(searchMessage.ToLower()) ||
                    item.Logger.ToLower().Contains(searchMessage.ToLower()));
            }

            if(fromDate.HasValue)
            {
                DateTime fDate = fromDate.Value;

                // A start date that falls on today adds no Time condition here, but fromDate still
                // goes to the DAO unchanged.
                if (!fDate.Date.Equals(DateTime.Today))
                {
                    conditions.Add(item => item.Time >= fDate);
                }
            }

            var entries = _dao.PaginateByConditions(loggerName, conditions, limit, currentPage, fromDate, false);

            if (entries == null)
            {
                return new LogEntry[0];
            }

            return entries.ToArray();
        }
    }
}
