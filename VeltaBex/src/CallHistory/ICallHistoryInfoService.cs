/*
 * Declares the service contract for reading call history: pages of entries with sorting and search
 * criteria, filtering a given set of entries, one entry's information as a string, and the time of
 * the last call for an id.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using VeltaBex.GUI;

namespace VeltaBex.CallHistory
{
    [ServiceContract]
    public interface ICallHistoryInfoService
    {
        /// <summary>
        /// totalRecords returns the full match count beside the page; searchInChildSessions
        /// defaults to false.
        /// </summary>
        [OperationContract]
        PageResult<CallHistoryEntry> GetCallHistoryInfos(int pageNum, int rowPerPage, string orderBy, string direction,
                                                 SearchCriteria<CallHistoryEntry> searchCriteria, out int totalRecords, bool searchInChildSessions = false);
        [OperationContract]
        IEnumerable<CallHistoryEntry> GetCallHistorySearchResult(SearchCriteria<CallHistoryEntry> searchCriteria,
                                                               IEnumerable<CallHistoryEntry> items,
                                                               bool searchInChildSessions = false);
        [OperationContract]
        string GetCallHistoryInfo(string id, SearchCriteria<CallHistoryEntry> criteria);

        [OperationContract]
        DateTime GetLastCallDateTime(string id);
    }
}
