/*
 * Serves call history queries from RTMP clients: each client added to the container gets its
 * request event hooked, and removal unhooks it. The handler checks the client's authorization and
 * builds paging, ordering and a filter entry from the request object. It then asks the call
 * history service for one page and sends the page with the total row count back, or an error
 * message.
 */
using System;
using VelneZa.Client.Clients;
using VelneZa.Info;
using VelneZa.Info.CallHistory;
using VelneZa.Util;
using VeltaBex.CallHistory;
using VeltaBex.GUI;
using CallHistoryEntry = VeltaBex.CallHistory.CallHistoryEntry;
using GarmeNia.ServiceLocator;

namespace VelneZa.Managers
{
    class CallHistoryManager
    {
        private IRtmpClientContainer _rtmpClientContainer;
        private ICallHistoryInfoService _callHistoryInfoService;

        public CallHistoryManager()
        {
            _callHistoryInfoService = ServiceLocator.GetService<ICallHistoryInfoService>();

            _rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            _rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            _rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;
        }

        private void RtmpClientContainerOnRtmpClientRemoved(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            RTMPClient rtmpClient = voIPEventArgs.Item;

            if (rtmpClient != null)
            {
                rtmpClient.CallHistoryInfoRequestReceived -= RtmpClientOnCallHistoryInfoRequestReceived;
            }
        }

        private void RtmpClientContainerOnRtmpClientAdded(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            RTMPClient rtmpClient = voIPEventArgs.Item;

            if (rtmpClient != null)
            {
                rtmpClient.CallHistoryInfoRequestReceived += RtmpClientOnCallHistoryInfoRequestReceived;
            }
        }

        private void RtmpClientOnCallHistoryInfoRequestReceived(object sender, AsObjectArgs callHistoryFilters)
        {
            RTMPClient rtmpClient = sender as RTMPClient;

            if (rtmpClient == null)
                return;

            try
            {
                // A missing token, or one without information query rights, gets an error reply
                // rather than a silent drop.
                if (rtmpClient.SecurityToken == null || !rtmpClient.SecurityToken.AllowInformationQueries)
                {
                    rtmpClient.ErrorOccured(new ErrorInfo("Authorization failed: This client is not authorized to query call history information."));
                    return;
                }

                var filters = callHistoryFilters.Object != null ? callHistoryFilters.Object.GetProperties() : new Ozeki.MediaGateway.AsObject().GetProperties();

                // A present but non-numeric pageNumber or pageRows makes int.Parse throw, which
                // the catch reports to the client; absent keys default to page 0 and 50 rows.
                int pageNumber = filters.ContainsKey("pageNumber") ? int.Parse(filters["pageNumber"].ToString()) : 0;
                int rows = filters.ContainsKey("pageRows") ? int.Parse(filters["pageRows"].ToString()) : 50;
                string orderBy = filters.ContainsKey("orderBy") ? filters["orderBy"].ToString() : string.Empty;
                string direction = filters.ContainsKey("direction") ? filters["direction"].ToString() : string.Empty;
                // general stays null when absent and is passed to SearchCriteria together with the
                // filter entry.
                string general = filters.ContainsKey("general") ? filters["general"].ToString() : null;
                CallHistoryEntry callHistoryEntry = callHistoryFilters.Object.FromAsObject<CallHistoryEntry>();
                // A request that leaves sessionState out searches only connected sessions, while
                // sending sessionState explicitly keeps the parsed value, even None.
                if (callHistoryEntry.SessionState == Ozeki.VoIP.PBX.Session.SessionState.None && !filters.ContainsKey("sessionState"))
                {
                    callHistoryEntry.SessionState = Ozeki.VoIP.PBX.Session.SessionState.Connected;
                }
                if (!filters.ContainsKey("dateTime"))
                {
                    // Without a dateTime key the filter date becomes midnight of the day 14 days
                    // before today, whatever the time of the request.
                    callHistoryEntry.DateTime = DateTime.Today.Subtract(new TimeSpan(14, 0, 0, 0));
                }

                int totalRow;
                // totalRow comes back through the out parameter and is sent alongside the page
                // items.
                var callHistoryPage = _callHistoryInfoService.GetCallHistoryInfos(pageNumber, rows, orderBy, direction, new SearchCriteria<CallHistoryEntry>(callHistoryEntry, general), out totalRow, false).Items;

                rtmpClient.SendCallHistoryInfoResult(new CallHistoryInfo(callHistoryPage, totalRow));
            }
            catch (Exception ex)
            {
                rtmpClient.ErrorOccured(new ErrorInfo(string.Format("Error occured while retrieving the call history info: {0}", ex.Message)));
            }
        }
    }
}
