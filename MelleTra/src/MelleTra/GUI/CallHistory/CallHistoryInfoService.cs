/*
 * Pages, filters and sums up call history records for display. GetCallHistoryInfos loads records
 * from the dao and can narrow them through GetCallHistorySearchResult. It then takes one page of
 * entries, newest first, and gathers every record that shares a page entry's master session id.
 * From those records it sums the talk time and takes the state of the latest one. A record whose
 * state has not ended, but whose session the call manager no longer holds, is set to SessionFailed
 * and saved back. The class is also its own equality comparer, so records with the same master
 * session id count as one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VeltaBex;
using VeltaBex.CallHistory;
using VeltaBex.GUI;
using VeltaBex.GUI.CallHistory;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;

namespace MelleTra.GUI.CallHistory
{
    /// <summary>
    /// Exported through MEF as ICallHistoryInfoService; the container builds it with the
    /// parameterless constructor.
    /// </summary>
    [Export(typeof(ICallHistoryInfoService))]
    internal class CallHistoryInfoService : ICallHistoryInfoService, IEqualityComparer<CallHistoryEntry>
    {
        /// <summary>
        /// Each query in this class reads records through the GetAll overloads of this dao and
        /// writes state changes back through Save.
        /// </summary>
        private CallHistoryDao _callHistory;
        /// <summary>
        /// Resolved once from the service locator and used only to look up live sessions by session
        /// id.
        /// </summary>
        private ICallManager _callManager;

        public CallHistoryInfoService()
        {
            _callHistory = new CallHistoryDao();
            _callManager = ServiceLocator.GetService<ICallManager>();
        }

        /// <summary>
        /// Asks for page 0 with 10000 rows so that one call covers the whole match. The last-call
        /// time is then looked up by id alone, whatever the criteria.
        /// </summary>
        public string GetCallHistoryInfo(string id, SearchCriteria<CallHistoryEntry> criteria)
        {
            int totalRecords;
            PageResult<CallHistoryEntry> pageResult = GetCallHistoryInfos(0, 10000, "UseDefault", "ASC", criteria, out totalRecords);
            return pageResult.RowCount == 0 ? "0 calls" : String.Format("{0} call(s) (Last: {1})", pageResult.RowCount, GetLastCallDateTime(id));
        }

        public DateTime GetLastCallDateTime(string id)
        {
            // Matching is exact and case-sensitive on Source or Destination. The last record in
            // the order GetAll returns is used, and the current time is returned when nothing
            // matches.
            CallHistoryEntry lastEntry = _callHistory.GetAll(item => (item.Source != null && item.Source.Equals(id)) || (item.Destination != null && item.Destination.Equals(id))).LastOrDefault();
            return lastEntry != null ? lastEntry.DateTime : DateTime.Now;
        }

        /// <summary>
        /// Gets the call history info, that is displayed in the browser.
        /// </summary>
        /// <param name="pageNum">the number of the page, that needs to be displayed in the browser.</param>
        /// <param name="rowPerPage">the number of entries, tha has to be displed on one page.</param>
        /// <param name="orderBy">the sorting of the rows in the list.</param>
        /// <param name="direction">the order of sorting (ascending or descending).</param>
        /// <param name="totalRecords">The total records.</param>
        /// <param name="searchChildSessions">if it is true the service will search child sessions too.</param>
        /// <returns>
        /// The call history information.
        /// </returns>
        public PageResult<CallHistoryEntry> GetCallHistoryInfos(int pageNum, int rowPerPage, string orderBy, string direction, SearchCriteria<CallHistoryEntry> searchCriteria, out int totalRecords, bool searchChildSessions = false)
        {
            // Maps each master session id to that call's records keyed by timestamp, so Values
            // come out in time order and the last value is the latest record.
            var sortHelp = new Dictionary<string, SortedList<DateTime, CallHistoryEntry>>();
            IEnumerable<CallHistoryEntry> entries;

            var totalItemCount = 0;
            // With a template the count is of the search result, which holds only master records
            // unless searchChildSessions is set. Without one, master records are counted unless
            // child sessions are included.
            if (searchCriteria.SearchTemplate != null)
            {
                entries = GetCallHistorySearchResult(searchCriteria, _callHistory.GetAll(), searchChildSessions);
                totalItemCount = entries.Count();
            }
            else
            {
                entries = _callHistory.GetAll();
                totalItemCount = searchChildSessions ? entries.Count() : entries.Count(item => item.IsMasterSession);
            }

            totalRecords = totalItemCount;
            List<CallHistoryEntry> list;
            if (!searchChildSessions)
            {
                // Entries are sorted before filtering and paging, and pageNum is zero-based: page
                // 2 with 25 rows skips 50.
                list = entries
                    .OrderByDescending(item => item.DateTime)
                    .Where(item => item.IsMasterSession)
                    .Skip(pageNum * rowPerPage)
                    .Take(rowPerPage)
                    .ToList();
            }
            else
            {
                list = entries
                    .OrderByDescending(item => item.DateTime)
                    .Skip(pageNum * rowPerPage)
                    .Take(rowPerPage)
                    .ToList();
            }

            // Lazy over the page; the next GetAll fetches every record, master or child, of the
            // calls on this page.
            var masterSessionIds = list.Select(item => item.MasterSessionId);
            var callHistory = _callHistory.GetAll(item => masterSessionIds.Contains(item.MasterSessionId)).ToList();
            foreach (var callHistoryEntry in callHistory)
            {
                if (!sortHelp.ContainsKey(callHistoryEntry.MasterSessionId))
                {
                    sortHelp.Add(callHistoryEntry.MasterSessionId, new SortedList<DateTime, CallHistoryEntry>());
                }

                // Two records of one call with the same DateTime make SortedList.Add throw. The
                // later one is dropped, so it adds no talk time and cannot be the last record.
                try
                {
                    sortHelp[callHistoryEntry.MasterSessionId].Add(callHistoryEntry.DateTime, callHistoryEntry);
                }
                catch
                {
                    //A SortedList can't have items with the same key.
                    /*ignore it*/
                }
            }

            foreach (var entry in list)
            {
                var id = entry.MasterSessionId;
                var subList = sortHelp[id].Values;

                // A record still in call uses the live session's TalkDuration when the call
                // manager has the session, else its stored value. Ticks are summed, so legs of 30
                // s and 45 s give 75 s.
                var talkDuration = subList
                    .Select(
                        item =>
                        item.SessionState.IsInCall()
                        ? _callManager.SessionContainer.GetSession(item.SessionId)?.TalkDuration ?? item.TalkDuration
                        : item.TalkDuration)
                    .Sum(timeSpan => timeSpan.Ticks);

                entry.TalkDuration = new TimeSpan(talkDuration);

                // Runs before the last record is read, so stale states in the group are already
                // SessionFailed and saved when the state is copied below.
                RevalidateEntries(subList);

                CallHistoryEntry lastEntry = null;
                if (subList.Count > 0)
                {
                    lastEntry = subList[subList.Count - 1];
                }

                if (lastEntry != null)
                {
                    if (!lastEntry.SessionState.IsSessionEnded())
                    {
                        var session = _callManager.SessionContainer.GetSession(lastEntry.SessionId);
                        if (session == null)
                        {
                            lastEntry.SessionState = SessionState.SessionFailed;
                            _callHistory.Save(lastEntry);
                        }
                    }

                    // The page entry shows the state of its call's latest record in place of its
                    // own.
                    entry.SessionState = lastEntry.SessionState;
                }
            }

            // The count covers all matches, not just the rows on this page.
            return new PageResult<CallHistoryEntry>(totalItemCount, list);
        }

        /// <summary>
        /// Filters are chained lazily and run only when the result is enumerated. SearchTemplate is
        /// dereferenced without a check, so it must not be null.
        /// </summary>
        public IEnumerable<CallHistoryEntry> GetCallHistorySearchResult(SearchCriteria<CallHistoryEntry> searchCriteria, IEnumerable<CallHistoryEntry> items, bool searchInChildSessions = false)
        {
            // Substring match, ignoring case, on four text fields; exact match on both ids; and
            // equality with the lower-cased state name.
            if (searchCriteria.General != null)
            {
                items =
                    items.Where(
                        x =>
                        (x.CallerId != null && x.CallerId.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1) ||
                        (x.Source != null && x.Source.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1) ||
                        (x.DialedNumber != null && x.DialedNumber.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1) ||
                        (x.Destination != null && x.Destination.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1) ||
                        x.MasterSessionId.Equals(searchCriteria.General) ||
                        x.SessionId.Equals(searchCriteria.General) ||
                        (x.SessionState).ToString().ToLower().Equals(searchCriteria.General));
            }

            // A null template field skips its filter. An empty one matches any record whose field
            // is non-empty, since IndexOf of an empty string returns 0.
            if (searchCriteria.SearchTemplate.CallerId != null)
            {
                items = items.Where(item => !String.IsNullOrEmpty(item.CallerId) && item.CallerId.IndexOf(searchCriteria.SearchTemplate.CallerId, StringComparison.CurrentCultureIgnoreCase) > -1);
            }

            if (searchCriteria.SearchTemplate.Source != null)
            {
                items = items.Where(item => !String.IsNullOrEmpty(item.Source) && item.Source.IndexOf(searchCriteria.SearchTemplate.Source, StringComparison.CurrentCultureIgnoreCase) > -1);
            }

            if (searchCriteria.SearchTemplate.DialedNumber != null)
            {
                items = items.Where(item => !String.IsNullOrEmpty(item.DialedNumber) && item.DialedNumber.IndexOf(searchCriteria.SearchTemplate.DialedNumber, StringComparison.CurrentCultureIgnoreCase) > -1);
            }

            if (searchCriteria.SearchTemplate.Destination != null)
            {
                items = items.Where(item => !String.IsNullOrEmpty(item.Destination) && item.Destination.IndexOf(searchCriteria.SearchTemplate.Destination, StringComparison.CurrentCultureIgnoreCase) > -1);
            }

            // The upper bound is the criteria's DateTimeTo, or the last second of today when it gives
            // none, so a record stamped later than that never matches a search.
            items = items.Where(x => x.DateTime >= searchCriteria.SearchTemplate.DateTime && x.DateTime <= (searchCriteria.DateTimeTo ?? DateTime.ParseExact(DateTime.Today.ToString("yyyy-MM-dd 23:59:59"), "yyyy-MM-dd HH:mm:ss", null)));

            var requestedSessionState = searchCriteria.SearchTemplate.SessionState;

            // Sorting newest first before Distinct (which compares by master session id through
            // this class) keeps the newest record of each call, and that record's state is tested.
            // SessionState.None in the template accepts every state.
            var masterSessinIds = items
                .OrderByDescending(x => x.DateTime)
                .Distinct(this)
                .Where(x => x.SessionState.Equals(requestedSessionState) || searchCriteria.SearchTemplate.SessionState.Equals(SessionState.None))
                .Select(x => x.MasterSessionId);

            // Returns every stored record of the matching calls, only the master ones unless child
            // sessions are asked for.
            if (searchInChildSessions == false)
            {
                return _callHistory.GetAll(x => masterSessinIds.Contains(x.MasterSessionId) && x.IsMasterSession);
            }
            else
            {
                return _callHistory.GetAll(x => masterSessinIds.Contains(x.MasterSessionId));
            }
        }

        /// <summary>
        /// Revalidates the entries.
        /// This function is revalidating the callHistory entries to insure that there are no incorrect session states.
        /// </summary>
        /// <param name="entries">The entries.</param>
        private void RevalidateEntries(IEnumerable<CallHistoryEntry> entries)
        {
            // Changes the state of each entry given and saves it, so callers holding the same
            // objects see the new state.
            foreach (var entry in entries)
            {
                if (!entry.SessionState.IsSessionEnded())
                {
                    var session = _callManager.SessionContainer.GetSession(entry.SessionId);
                    if (session == null)
                    {
                        //If the session doesn't exists anymore, something went wrong there.
                        entry.SessionState = SessionState.SessionFailed;
                        _callHistory.Save(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Equality by MasterSessionId alone; GetHashCode uses the same key so Distinct stays
        /// consistent.
        /// </summary>
        public bool Equals(CallHistoryEntry x, CallHistoryEntry y)
        {
            return x.MasterSessionId == y.MasterSessionId;
        }

        public int GetHashCode(CallHistoryEntry obj)
        {
            return obj.MasterSessionId.GetHashCode();
        }
    }
}
