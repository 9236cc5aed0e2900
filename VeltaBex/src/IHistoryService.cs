/*
 * Returns one page of log entries for a logger, filtered by level, text and an optional start
 * date.
 */
using System;
using GarmeNia . Util . Log ;
namespace VeltaBex . History
{
	public interface IHistoryService
	{
		LogEntry [ ] GetLogEntries ( string loggerName , string logLevel , string searchMessage , DateTime? fromDate , int limit , int currentPage , bool aggregateLog ) ;
	}
}
