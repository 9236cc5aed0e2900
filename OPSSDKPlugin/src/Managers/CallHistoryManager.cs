/*
 * Answers call history requests from SDK clients with one page of entries from the call history
 * service. Each client added through the base class gets the request handler, and it is detached
 * again on removal. The handler builds search criteria from the request, queries the service,
 * converts each item into the SDK CallHistoryInfo and sends the filled request back with the row
 * count from the service. Any exception on this path is logged and no response is sent.
 */
using System;
using System.Linq;
using OPSSDKCommon.Model.CallHistory;
using VeltaBex.CallHistory;
using GarmeNia.ServiceLocator;
using VeltaBex.GUI;
using CallHistoryInfo = OPSSDKCommon.Model.CallHistory.CallHistoryInfo;

namespace OPSSDKPlugin.Managers
{
    internal class CallHistoryManager : BaseOpsSdkManager
    {
        private const string LoggerName = "CallHistoryManager";
        /// <summary>
        /// Used without a null check; if the locator returned null, the handler's call throws and
        /// the failure is logged.
        /// </summary>
        private ICallHistoryInfoService _callHistoryInfoService;

        public CallHistoryManager()
            : base(LoggerName)
        {
            _callHistoryInfoService = ServiceLocator.GetService<ICallHistoryInfoService>();
        }

        protected override void OpsClientAdded(OPSClient client)
        {
            client.CallHistoryRequest += ClientOnCallHistoryRequest;
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            client.CallHistoryRequest -= ClientOnCallHistoryRequest;
        }

        #region Private Methods

        private void ClientOnCallHistoryRequest(object sender, OPSSDKCommon.Model.CallHistory.CallHistoryRequest callHistoryRequest)
        {
            OPSClient client = sender as OPSClient;
            if (client == null)
            {
                return;
            }

            try
            {
                // Filled by the service through the out parameter and sent as the row count of the
                // result.
                int numRows = 0;
                VeltaBex.CallHistory.CallHistoryEntry entry = GetSearchCriteria(callHistoryRequest);

                // Page number and page rows are forwarded without clamping, and the two empty
                // strings are passed as they are; the general search text goes into the criteria
                // next to the entry template.
                var callHistories = _callHistoryInfoService.GetCallHistoryInfos(callHistoryRequest.PageNumber,
                                                                                callHistoryRequest.PageRows,
                                                                                string.Empty, string.Empty,
                                                                                new SearchCriteria<VeltaBex.CallHistory.CallHistoryEntry>(entry, callHistoryRequest.GeneralSearch),
                                                                                out numRows,
                                                                                callHistoryRequest.SearchInChildSessions);

                // CallDirection is sent as its enum name, while the other item fields are copied
                // in order into CallHistoryInfo.
                callHistoryRequest.Result = new CallHistoryInfos(callHistories.Items.Select(item => new CallHistoryInfo(item.DateTime, item.Source, item.CallerId, item.Destination, item.SessionState, item.SourceType, item.TalkDuration, item.CallDirection.ToString(), item.SessionId, item.MasterSessionId, item.DestinationType, item.DialedNumber, item.ModifiedDialedNumber, item.RecordingPath)),
                                                                 numRows);

                client.OnCallHistoryResponse(callHistoryRequest);
            }
            catch (Exception exception)
            {
                RespondError("Call history request", exception.Message);
            }
        }

        private VeltaBex.CallHistory.CallHistoryEntry GetSearchCriteria(OPSSDKCommon.Model.CallHistory.CallHistoryRequest request)
        {
            // The session state is mapped by enum name, so every SDK SessionState name must exist
            // in the PBX enum or Enum.Parse throws. No state searches every state (None).
            Ozeki.VoIP.PBX.Session.SessionState state = string.IsNullOrEmpty(request.SessionState) ? Ozeki.VoIP.PBX.Session.SessionState.None : (Ozeki.VoIP.PBX.Session.SessionState)Enum.Parse(typeof(Ozeki.VoIP.PBX.Session.SessionState), request.SessionState);
            // The entry acts as the search template: source, caller id, dialed number,
            // destination, the parsed state and the start date from the request.
            return new VeltaBex.CallHistory.CallHistoryEntry(request.Source, request.CallerId, request.DialedNumber,
                                       request.Destination, state, request.FromDate);
        }

        #endregion
    }
}
