/*
 * Shows the call history grid for one extension. CallHistory and CloseSession store the extension
 * id in a field and build a filter whose general text, caller and callee are all that id.
 * OnUpdateItems gets a page of records from the pbx service and turns each into grid HTML. That
 * HTML holds links to known extensions, recording icons, packet log markup, country code details
 * and address book tooltips. UpdateItems copies the caller from the serialized search criterium
 * into General before passing on to the base, and TabText reads the stored id.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.CallHistory;
using VeltaBex.Config.Addressbook;
using VeltaBex.GUI.CallHistory;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.Templates.Grid;
using System.Collections.Generic;

namespace MelleTra.GUI.CallHistory
{
    /// <summary>
    /// Extension call history controller
    /// </summary>
    [ControllerExport("ExtensionCallHistory")]
    public class ExtensionCallHistoryController : AbstractCallHistoryController
    {
        /// <summary>
        /// The name of the controller
        /// </summary>
        public new const string Name = "ExtensionCallHistory";
        /// <summary>
        /// The extension id
        /// </summary>
        private string _extensionId;

        /// <summary>
        /// Calls the history.
        /// </summary>
        /// <param name="id">The id, query parameter.</param>
        /// <returns>Page redirect result.</returns>
        public ActionResult CallHistory(string id)
        {
            // Set before Index so TabText and OnUpdateItems read this id.
            _extensionId = id;
            return Index(GetFilter(id));
        }

        /// <summary>
        /// Gets the tab text.
        /// </summary>
        /// <value>
        /// The tab text.
        /// </value>
        protected override string TabText
        {
            get
            {
                var extensionInfoList = PbxService.GetExtensionsByType(ExtensionType.Extension);
                // Only Extension-type entries are searched; for any other id the type is null and the tab
                // text has a double space.
                var typeOfId = extensionInfoList.Where(e => e.Name == _extensionId).Select(e => e.DisplayType).FirstOrDefault();
                return "Call history of " + typeOfId + " " + _extensionId;
            }
        }

        /// <summary>
        /// Called when items are update.
        /// </summary>
        /// <param name="gridId">ID of the grid.</param>
        /// <param name="gridProperties">The grid properties.</param>
        /// <param name="rowCount">The row count.</param>
        /// <returns></returns>
        protected override List<IGridControlItem> OnUpdateItems(string gridId, CallHistorySearchFilterProperties gridProperties, out int rowCount)
        {
            // Both the service and its configuration flag must be present; this gates the address
            // book lookups for the dialed number and the caller.
            bool showTooltip = AddressbookGuiService != null && AddressbookGuiService.GetAddressbookConfiguration().IntegrateWithCallHistory;

            // The page index is passed as a zero-based page number, and the order direction
            // becomes the string "ASC" or "DESC".
            PageResult<CallHistoryEntry> result = PbxService.GetCallHistoryInfos(
                        gridProperties.PageIndex,
                        gridProperties.ItemsPerPage,
                        gridProperties.OrderBy,
                        gridProperties.OrderDirection == OrderDirection.Ascending ? "ASC" : "DESC",
                        GetSearchCriteria(gridProperties)
                );

            // The grid uses the result's RowCount for paging, not the number of items returned.
            rowCount = result.RowCount;

            var resultItems = new List<IGridControlItem>();
            foreach (CallHistoryEntry callHistoryEntry in result.Items)
            {
                // Wraps the record with the stored extension id; the text fields are then replaced
                // or added to in HTML.
                var displayExtension = new CallHistoryInfoDisplayExtension(callHistoryEntry, _extensionId);
                var sourceInfo = PbxService.GetExtensionInfo(displayExtension.Source);
                var destinationInfo = PbxService.GetExtensionInfo(displayExtension.Destination);

                if (sourceInfo != null)
                {
                    // The id in the query is URL-encoded and then HTML-encoded, and the link text
                    // is HTML-encoded. A source of 1001 links to /{controller}/{action}?id=1001.
                    displayExtension.Source = string.Format("<a href='/{0}/{1}?id={2}'>{3}</a>", sourceInfo.DetailsURL.Controller,
                        sourceInfo.DetailsURL.Action, HttpUtility.HtmlEncode(HttpUtility.UrlEncode(displayExtension.Source)),
                        HttpUtility.HtmlEncode(displayExtension.Source));

                    // A display name is added only for SIP or Webphone extensions that have a
                    // non-empty name.
                    if (sourceInfo.DisplayType == "SIP extension" || sourceInfo.DisplayType == "Webphone extension")
                    {
                        if (!string.IsNullOrEmpty(sourceInfo.DisplayName))
                        {
                            displayExtension.Source += string.Format(" ({0})", HttpUtility.HtmlEncode(sourceInfo.DisplayName));
                        }
                    }
                }

                if (destinationInfo != null)
                {
                    displayExtension.Destination = string.Format("<a href='/{0}/{1}?id={2}'>{3}</a>", destinationInfo.DetailsURL.Controller,
                        destinationInfo.DetailsURL.Action, HttpUtility.HtmlEncode(HttpUtility.UrlEncode(displayExtension.Destination)),
                        HttpUtility.HtmlEncode(displayExtension.Destination));

                    if ((destinationInfo.DisplayType == "SIP extension" || destinationInfo.DisplayType == "Webphone extension") &&
                        !string.IsNullOrEmpty(destinationInfo.DisplayName))
                    {
                        displayExtension.Destination += string.Format(" ({0})", HttpUtility.HtmlEncode(destinationInfo.DisplayName));
                    }
                    else if (sourceInfo != null &&
                        (sourceInfo.DisplayType == "Ring group" || (sourceInfo.DisplayType == "Voicemail" && !string.IsNullOrEmpty(sourceInfo.Description))))
                    {
                        // Reached only when the destination is known but shows no display name. A
                        // ring-group source gets its description appended even when empty; a
                        // voicemail source only when it is non-empty.
                        displayExtension.Source += string.Format(" ({0})", HttpUtility.HtmlEncode(sourceInfo.Description));
                    }
                }

                if (callHistoryEntry.RecordingPath != null)
                {
                    // A path holding ';' is taken as present with no file check; any other path
                    // must exist on disk. The icons are keyed by MasterSessionID for the page's
                    // script functions.
                    if (callHistoryEntry.RecordingPath.Contains(";") || System.IO.File.Exists(callHistoryEntry.RecordingPath))
                    {
                        displayExtension.RecordingPath = string.Format(
                            "  <span style='cursor: pointer;' ><img id='download_{0}' src='/Content/_images/save_icon.png' alt='download' style='margin: 0px !important' onclick=\"getRecordingFile('{0}')\" /></span>",
                            displayExtension.MasterSessionID);

                        // This if governs only the inner one. The play icon needs an mp3 or wav
                        // ending and no ".enc." in the path, while the delete icon below is always
                        // added.
                        if (callHistoryEntry.RecordingPath.EndsWith("mp3") ||
                            callHistoryEntry.RecordingPath.EndsWith("wav"))
                            if (!callHistoryEntry.RecordingPath.Contains(".enc."))
                            {
                                displayExtension.RecordingPath +=
                                    string.Format(
                                        "  <span style='cursor: pointer;' ><img id='play_{0}' src='/Content/_images/play_icon.png' alt='play' style='margin: 0px !important' onclick=\"setAndPlayMedia('/CallHistory/GetRecordingFile?id={0}', 'play_{0}')\" /></span>",
                                        displayExtension.MasterSessionID);
                            }
                        displayExtension.RecordingPath +=
                            string.Format(
                                "  <span style='cursor: pointer;' ><img id='delete_{0}' src='/Content/_images/trash_icon.png' alt='delete' style='margin: 0px !important' onclick=\"deleteRecordingFile('{0}')\" /></span>",
                                displayExtension.MasterSessionID);
                    }
                }

                // Packet log HTML goes into the same column as the recording icons.
                var logData = GetCallPacketLogHtml(callHistoryEntry.MasterSessionId);
                if (!string.IsNullOrEmpty(logData))
                {
                    displayExtension.RecordingPath += logData;
                }
                // A caller of 8 or more characters is replaced by country code HTML; shorter
                // values stay as they are.
                if (!string.IsNullOrEmpty(displayExtension.Caller) && displayExtension.Caller.Length >= 8)
                {
                    displayExtension.Caller = CountryCodeService.GetCountryCodeInformationHtml(displayExtension.Caller);
                }
                // The modified number wins: 8 or more characters become country code HTML, shorter
                // ones are shown raw. When it is empty, the wrapper's own dialed number stays.
                if (!string.IsNullOrEmpty(callHistoryEntry.ModifiedDialedNumber) && callHistoryEntry.ModifiedDialedNumber.Length >= 8)
                {
                    displayExtension.DialedNumber = CountryCodeService.GetCountryCodeInformationHtml(callHistoryEntry.ModifiedDialedNumber);
                }
                else if (!string.IsNullOrEmpty(callHistoryEntry.ModifiedDialedNumber))
                {
                    displayExtension.DialedNumber = callHistoryEntry.ModifiedDialedNumber;
                }

                if ((!string.IsNullOrEmpty(callHistoryEntry.DialedNumber) || !string.IsNullOrEmpty(callHistoryEntry.ModifiedDialedNumber)) && showTooltip)
                {
                    // The tooltip lookup prefers the modified number over the dialed one.
                    string number = !string.IsNullOrEmpty(callHistoryEntry.ModifiedDialedNumber) ? callHistoryEntry.ModifiedDialedNumber : callHistoryEntry.DialedNumber;

                    var entry = AddressbookGuiService.GetEntryByPhoneNumber(number, "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3", null);
                    if (entry != null)
                    {
                        // The tooltip markup is appended after any country code HTML already in
                        // the column.
                        displayExtension.DialedNumber += AddressbookEntryExtension.GetQtipHtml(entry, number);
                    }
                }

                if (!string.IsNullOrEmpty(callHistoryEntry.CallerId) && showTooltip)
                {
                    // Same lookup for the caller id; a match appends tooltip markup to the Caller
                    // column.
                    var entry = AddressbookGuiService.GetEntryByPhoneNumber(callHistoryEntry.CallerId, "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3", null);
                    if (entry != null)
                    {
                        displayExtension.Caller += AddressbookEntryExtension.GetQtipHtml(entry, callHistoryEntry.CallerId);
                    }
                }
                resultItems.Add(displayExtension);
            }
            return resultItems;
        }

        /// <summary>
        /// Updates the items to apply changes.
        /// </summary>
        /// <param name="filters">The current search filters.</param>
        /// <param name="postAction">The post action.</param>
        /// <param name="gridId">The grid id.</param>
        /// <returns>
        /// Redirect to index page.
        /// </returns>
        public override ActionResult UpdateItems(CallHistorySearchFilterProperties filters, string postAction, string gridId = null)
        {
            // Parses the serialized criterium back and copies its Caller into General. For filters
            // from GetFilter both hold the extension id, so they stay equal.
            CallHistorySearch search = CallHistorySearch.FromString(filters.SearchCriterium);
            filters.General = search.Caller;

            return base.UpdateItems(filters, postAction, gridId);
        }

        /// <summary>
        /// Closes the session from ami.
        /// </summary>
        /// <param name="id">Session ID.</param>
        /// <param name="extensionId"></param>
        /// <returns>Redirect to index.</returns>
        public ActionResult CloseSession(string id, string extensionId)
        {
            // The session is closed first, and then the grid is rebuilt for the given extension
            // with no post action.
            PbxService.CloseSession(id);
            _extensionId = extensionId;
            return UpdateItems(GetFilter(extensionId), null, null);
        }

        /// <summary>
        /// Has nothing to do. The downloads are realized by javascript.
        /// </summary>
        /// <param name="id">MasterSessionId query parameter</param>
        /// <returns>An EmptyResult EltaTor action result.</returns>
        public ActionResult Download(string id)
        {
            /*not used*/
            return new EmptyResult();
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <param name="extensionId">The extension identifier.</param>
        /// <returns></returns>
        private CallHistorySearchFilterProperties GetFilter(string extensionId)
        {
            // General, Caller and Callee all take the extension id. SearchCriterium is the string
            // form of Search, which UpdateItems reads back with FromString.
            var filter = new CallHistorySearchFilterProperties
            {
                General = extensionId,
                Search = new CallHistorySearch { Caller = extensionId, Callee = extensionId },
            };
            filter.SearchCriterium = filter.Search.ToString();
            return filter;
        }
    }
}
