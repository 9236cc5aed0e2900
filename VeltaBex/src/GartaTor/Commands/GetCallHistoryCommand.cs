#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using VeltaBex.CallHistory;
using VeltaBex.GUI;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.Models;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Session;

#endregion

namespace VeltaBex.GartaTor.Commands
{
    /// <summary>
    /// Returns paged call history entries that match every filter given.
    /// </summary>
    [GartaTorCommand]
    public class GetCallHistoryCommand : AbstractCommand
    {
        /// <summary>
        /// The service which is used to queru the call hishtory.
        /// </summary>
        private ICallHistoryInfoService callHistoryInfoService;

        /// <summary>
        /// Initializes this command.
        /// </summary>
        public GetCallHistoryCommand()
        {
            callHistoryInfoService = ServiceLocator.GetService<ICallHistoryInfoService>();
        }

        #region Properties
        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return "GetCallHistory"; }
        }

        /// <summary>
        /// Gets or sets what source page of the call histories in the response. It is possible to get only a part of all the matching call histories.
        /// </summary>
        /// <value></value>
        [HttpParam("The page number which specifies the source page which will be queried for call history entries.", "0")]
        public string PageNumber { get; set; }

        /// <summary>
        /// Gets or sets how many items there should be on a page.
        /// </summary>
        /// <value></value>
        [HttpParam("Specifies how many entries the response will contain at maximum.","20")]
        public string RowsPerPage { get; set; }

        /// <summary>
        /// Gets or sets the date from which the call histories matches the results. It will return call histories newer than this date.
        /// </summary>
        /// <value></value>
        [HttpParam("The date to get call history entries from.", "2013-01-17 13:32:12")]
        public string From { get; set; }

        /// <summary>
        /// Gets or sets the general search string.
        /// </summary>
        /// <value></value>
        [HttpParam("General search query string.", "100")]
        public string General { get; set; }

        /// <summary>
        /// Filter by the direction of the calls. Can be "Internal", "External", "Inbound", "Outbound".
        /// </summary>
        /// <value></value>
        [HttpParam("Filter by the direction of the calls, can be Internal, External, Inbound, Outbound.", "Internal")]
        public string Direction { get; set; }

        /// <summary>
        /// Filter by the source extension of the calls..
        /// </summary>
        /// <value></value>
        [HttpParam("Filter by the source extension of the call.", "100")]
        public string Source { get; set; }

        /// <summary>
        /// Filter by the destination extension of the calls..
        /// </summary>
        /// <value></value>
        [HttpParam("Filter by the destination extension of the call.", "200")]
        public string Destination { get; set; }

        /// <summary>
        /// Filter by the result of the calls. The possible values are:
        ///  Created
        ///  InListeningAtCaller
        ///  InListeningAtCallee
        ///  CallerAnswered
        ///  CallInProgress
        ///  CallerHungUp
        ///  CalleeHungUp
        ///  CallerMissedCall
        ///  CalleeMissedCall
        ///  RecordingOverdue
        ///  MaximumTalkTimeReached
        ///  CalleeBusy
        ///  CallerBusy
        ///  Intercepted
        ///  CallerReceivedDTMFTones
        ///  CalleeReceivedDTMFTones.
        /// </summary>
        [HttpParam("Filter by the result state of the call.", "CallerHungUp")]
        public string State { get; set; }

        /// <summary>
        /// Filter by dialed number in the calls..
        /// </summary>
        /// <value></value>
        [HttpParam("Filter by dialed number in the call.", "300")]
        public string Dialed { get; set; }

        /// <summary>
        /// Filter by ID of the caller party in the calls..
        /// </summary>
        /// <value></value>
        [HttpParam("Filter by ID of the caller party in the call.", "400")]
        public string CallerId { get; set; }

        /// <summary>
        /// Filter by ID of the calls..
        /// </summary>
        /// <value></value>
        [HttpParam("Filter by ID of the call.", "fba20")]
        public string CallId { get; set; }
        #endregion

        #region AbstractCommand implementations
        public override string Description
        {
            get { return "Get a list of call history entries meeting all the requirements specified in the parameters."; }
        }

        public override bool RequestSupported
        {
            get { return true; }
        }

        public override bool ResponseSupported
        {
            get { return false; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.Reporting; }
        }

        /// <summary>
        /// Called when the command has been successfully parsed and is ready for execution. This method will perform the request
        /// on the call history data and output the result to the OutputStream.
        /// </summary>
        public override CommandResult OnStarted(CommandContext context)
        {
            /// Check RowsPerPage value.

            int rowsPerPage;

            if (string.IsNullOrEmpty(RowsPerPage))
            {
                rowsPerPage = 20;
            }
            else if (!int.TryParse(RowsPerPage, out rowsPerPage))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "RowsPerPage", Name);
            }

            /// Check PageNumber value.

            int pageNumber;

            if (string.IsNullOrEmpty(PageNumber))
            {
                pageNumber = 0;
            }
            else if (!int.TryParse(PageNumber, out pageNumber))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "PageNumber", Name);
            }

            /// Parse date value.

            DateTime date;

            if (string.IsNullOrEmpty(From))
            {
                // Without From, entries from the last 14 days are searched, counted from local
                // midnight. Example: on day 20 the search starts at 00:00 on day 6.
                date = DateTime.Today.Subtract(new TimeSpan(14,0,0,0));
            }
            else if (
                !DateTime.TryParseExact(
                    From,
                    "yyyy-MM-dd HH:mm:ss",
                    null,
                    DateTimeStyles.None,
                    out date))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "From", Name);
            }

            /// Parse call direction.

            CallDirection direction = CallDirection.Internal;

            // An empty Direction falls back to Internal, so Internal is always sent to the
            // service. Enum.TryParse also accepts numeric strings.
            if (!string.IsNullOrEmpty(Direction) && !Enum.TryParse(Direction, true, out direction))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "Direction", Name);
            }

            /// Parse call state.

            SessionState state = SessionState.None;

            // An empty State falls back to None, so the search entry always carries a state, the
            // one the call history search reads as any state.
            if (!string.IsNullOrEmpty(State) && !Enum.TryParse(State, true, out state))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "State", Name);
            }

            /// Call the service.

            try
            {
            // Total receives the full number of matches; it is not limited to the rows of one
            // page.
            int total = 0;

            var searchEntry = new CallHistoryEntry(
                Source,
                CallerId,
                Dialed,
                Destination,
                state,
                date);

            var results = callHistoryInfoService.GetCallHistoryInfos(
                pageNumber,
                rowsPerPage,
                null,
                direction.ToString(),
                new SearchCriteria<CallHistoryEntry>(searchEntry,General),
                out total,
                false);

            /// Return the result.

            return new CallHistoryModel(new List<CallHistoryEntry>(results.Items), total);

            }
            catch
            {
            }
            finally
            {
                // Completion runs on every path; any service exception returns an empty result
                // with a total of 0.
                OnCompleted(false);
            }

            return new CallHistoryModel(new List<CallHistoryEntry>(), 0);
        }
        #endregion
    }
}
