/*
 * Serves the call history grid. The base controller handles paging and search, and OnUpdateItems
 * passes each page request to GetEntityList. GetEntityList fetches one page of entries from
 * PbxService and turns each entry into a CallHistoryInfoDisplay whose text columns hold ready-made
 * HTML. Known extensions become links, recordings get icons, and numbers get country code and
 * address book markup. Further actions close a running session or open the grid filtered by a call
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using VeltaBex.CallHistory;
using VeltaBex.Addressbook;
using EltaTor;
using EltaTor.Templates.Grid;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.GUI.CallHistory;
using VeltaBex.GUI.Extension;

namespace MelleTra.GUI.CallHistory
{
    [ControllerExport(Name)]
    public class CallHistoryController : AbstractCallHistoryController
    {
        /// <summary>
        /// Route name used by ControllerExport; the play link also uses it, so that URL points back
        /// at this controller.
        /// </summary>
        public const string Name = "CallHistory";

        /// <summary>
        /// Turns on both search modes on the grid the base class builds, and uses
        /// CallHistoryGridSearchModel for the advanced search form.
        /// </summary>
        protected override GridControl CreateControlModel(CallHistorySearchFilterProperties filters, string controlID)
        {
            var grid = base.CreateControlModel(filters, controlID);

            grid.ShowQuickSearch = true;
            grid.ShowAdvancedSearch = true;
            grid.AdvancedSearchModel = new CallHistoryGridSearchModel();

            return grid;
        }

        /// <summary>
        /// Reuses the normal index view with only the general search text set to the given call id.
        /// </summary>
        public ActionResult RequestedCalls(string callId)
        {
            var filter = new CallHistorySearchFilterProperties
                             {
                                 General = callId
                             };

            return Index(filter);
        }

        /// <summary>
        /// The base grid calls this when it needs rows. rowCount is copied from the PBX result, not
        /// taken from the length of the returned list.
        /// </summary>
        protected override List<IGridControlItem> OnUpdateItems(string gridId, CallHistorySearchFilterProperties gridProperties, out int rowCount)
        {
            return GetEntityList(gridProperties, out rowCount);
        }

        private List<IGridControlItem> GetEntityList(CallHistorySearchFilterProperties gridProperties, out int rowCount)
        {
            // Worked out once per page, so every row makes the same choice. If
            // AddressbookGuiService is null, lookups are skipped rather than failing.
            bool useAddressbook = AddressbookGuiService != null && AddressbookGuiService.GetAddressbookConfiguration().IntegrateWithCallHistory;

            // Paging, sort column and search criteria go straight to the PBX query, and the grid's
            // direction enum becomes the string ASC or DESC.
            var calls = PbxService.GetCallHistoryInfos(gridProperties.PageIndex, gridProperties.ItemsPerPage,
                                                        gridProperties.OrderBy, gridProperties.OrderDirection == OrderDirection.Ascending ? "ASC" : "DESC",
                                                        GetSearchCriteria(gridProperties));

            rowCount = calls.RowCount;

            List<IGridControlItem> items = new List<IGridControlItem>();

            foreach (var call in calls.Items)
            {
                CallHistoryInfoDisplay item = new CallHistoryInfoDisplay(call);
                // Both lookups use the raw numbers before any column is replaced with markup. A
                // null result means the value is not treated as an extension.
                ExtensionInfo exInfo = PbxService.GetExtensionInfo(item.Source);
                ExtensionInfo exInfoD = PbxService.GetExtensionInfo(item.Destination);

                // A known source becomes a link to its details page: the id is URL-encoded for the
                // query string and the visible text is HTML-encoded. For example, source 100 with
                // controller C and action A gives <a href='/C/A?id=100'>100</a>.
                if (exInfo != null)
                {
                    item.Source = string.Format("<a href='/{0}/{1}?id={2}'>{3}</a>",
                        exInfo.DetailsURL.Controller, exInfo.DetailsURL.Action, HttpUtility.UrlEncode(item.Source), HttpUtility.HtmlEncode(item.Source));

                    // Only these display types get a suffix: SIP and webphone extensions add their
                    // display name and ring groups add their description, as in 100 (Reception).
                    // An empty name or description adds nothing.
                    if (exInfo.DisplayType == "SIP extension" || exInfo.DisplayType == "Webphone extension")
                    {
                        if (!string.IsNullOrEmpty(exInfo.DisplayName))
                        {
                            item.Source += string.Format(" ({0})", HttpUtility.HtmlEncode(exInfo.DisplayName));
                        }
                    }

                    else if (exInfo.DisplayType == "Ring group")
                    {
                        if (!string.IsNullOrEmpty(exInfo.Description))
                        {
                            item.Source += string.Format(" ({0})", HttpUtility.HtmlEncode(exInfo.Description));
                        }
                    }
                }
                else
                {
                    // Unknown sources are still HTML-encoded, since the known-source branch makes
                    // this column carry markup.
                    item.Source = HttpUtility.HtmlEncode(item.Source);
                }

                // The destination follows the same link and suffix rules as the source.
                if (exInfoD != null)
                {
                    item.Destination = string.Format("<a href='/{0}/{1}?id={2}'>{3}</a>",
                        exInfoD.DetailsURL.Controller, exInfoD.DetailsURL.Action, HttpUtility.UrlEncode(item.Destination), HttpUtility.HtmlEncode(item.Destination));

                    if (exInfoD.DisplayType == "SIP extension" || exInfoD.DisplayType == "Webphone extension")
                    {
                        if (!string.IsNullOrEmpty(exInfoD.DisplayName))
                        {
                            item.Destination += string.Format(" ({0})", HttpUtility.HtmlEncode(exInfoD.DisplayName));
                        }
                    }

                    else if (exInfoD.DisplayType == "Ring group")
                    {
                        if (!string.IsNullOrEmpty(exInfoD.Description))
                        {
                            item.Destination += string.Format(" ({0})", HttpUtility.HtmlEncode(exInfoD.Description));
                        }
                    }
                }
                else
                {
                    item.Destination = HttpUtility.HtmlEncode(item.Destination);
                }

                // Icons appear only when a recording path is set and either contains ';' or names
                // an existing file. A path with ';' skips the file check.
                if (call.RecordingPath != null && (call.RecordingPath.Contains(";") || System.IO.File.Exists(call.RecordingPath)))
                {
                    // The download icon always comes first. Its element id and script handler use
                    // MasterSessionID to pick the call.
                    item.RecordingPath = string.Format("  <span style='cursor: pointer;' ><img id='download_{0}' src='/Content/_images/save_icon.png' alt='download' title='Download recording' style='margin: 0px !important' onclick=\"getRecordingFile('{0}')\" /></span>",
                                     item.MasterSessionID);

                    // Play is offered only for paths ending in mp3 or wav that do not contain
                    // ".enc.". The player fetches GetRecordingFile on this controller.
                    if (call.RecordingPath.EndsWith("mp3") || call.RecordingPath.EndsWith("wav"))
                    {
                        if (!call.RecordingPath.Contains(".enc."))
                        {
                            item.RecordingPath += string.Format("  <span style='cursor: pointer;' ><img id='play_{0}' src='/Content/_images/play_icon.png' alt='play' title='Play recording' style='margin: 0px !important' onclick=\"setAndPlayMedia('/{1}/GetRecordingFile?id={0}', 'play_{0}')\" /></span>",
                                                 item.MasterSessionID, CallHistoryController.Name);
                        }
                    }

                    // The delete icon is added last, whatever the file type.
                    item.RecordingPath += string.Format("  <span style='cursor: pointer;' ><img id='delete_{0}' src='/Content/_images/trash_icon.png' alt='delete' title='Delete recording' style='margin: 0px !important' onclick=\"deleteRecordingFile('{0}')\" /></span>",
                                     item.MasterSessionID);
                }

                // Packet log markup is added to the recording column even when no recording icons
                // were built.
                string callPacketLogHtml = GetCallPacketLogHtml(call.MasterSessionId);

                if (!string.IsNullOrEmpty(callPacketLogHtml))
                {
                    item.RecordingPath += callPacketLogHtml;
                }

                // The length check runs on the raw caller. Callers of 8 or more characters get
                // country code markup built from the encoded number, while shorter ones such as
                // 101 are only encoded.
                if (!string.IsNullOrEmpty(item.Caller) && item.Caller.Length >= 8)
                {
                    item.Caller = CountryCodeService.GetCountryCodeInformationHtml(HttpUtility.HtmlEncode(item.Caller));
                }
                else
                {
                    item.Caller = HttpUtility.HtmlEncode(item.Caller);
                }

                // The dialed column prefers ModifiedDialedNumber: 8 or more characters get country
                // code markup, shorter ones are only encoded. Only when it is empty does the
                // entry's own DialedNumber stay, encoded.
                if (!string.IsNullOrEmpty(call.ModifiedDialedNumber) && call.ModifiedDialedNumber.Length >= 8)
                {
                    item.DialedNumber = CountryCodeService.GetCountryCodeInformationHtml(HttpUtility.HtmlEncode(call.ModifiedDialedNumber));
                }
                else if (!string.IsNullOrEmpty(call.ModifiedDialedNumber))
                {
                    item.DialedNumber = HttpUtility.HtmlEncode(call.ModifiedDialedNumber);
                }
                else
                {
                    item.DialedNumber = HttpUtility.HtmlEncode(item.DialedNumber);
                }

                // Must run after the dialed column is set, because the tooltip is appended to it.
                // The lookup uses ModifiedDialedNumber if present, otherwise DialedNumber.
                if (!string.IsNullOrEmpty(call.DialedNumber) || !string.IsNullOrEmpty(call.ModifiedDialedNumber))
                {
                    if (useAddressbook)
                    {
                        string dialedNumber = !string.IsNullOrEmpty(call.ModifiedDialedNumber) ? call.ModifiedDialedNumber : call.DialedNumber;
                        var entry = AddressbookGuiService.GetEntryByPhoneNumber(dialedNumber, "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3");
                        if (entry != null)
                        {
                            item.DialedNumber += entry.GetQtipHtml(HttpUtility.HtmlEncode(dialedNumber));
                        }
                    }
                }

                // Looks up the raw CallerId and appends the tooltip after the encoded or
                // country-coded caller text.
                if (!string.IsNullOrEmpty(call.CallerId))
                {
                    if (useAddressbook)
                    {
                        var entry = AddressbookGuiService.GetEntryByPhoneNumber(call.CallerId, "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3");
                        if (entry != null)
                        {
                            item.Caller += entry.GetQtipHtml(HttpUtility.HtmlEncode(call.CallerId));
                        }
                    }
                }

                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Asks the PBX to close the session with this id, then shows the list again with no
        /// filter.
        /// </summary>
        public ActionResult CloseSession(string id)
        {
            PbxService.CloseSession(id);
            return Index();
        }

        /// <summary>
        /// Adds a page button that opens CallRecordingBar's Index with Setupcallrecording set.
        /// </summary>
        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
                                  {
                                      ExtraButtonURL = new ActionLink("Call recording", "Index", "CallRecordingBar", new { Setupcallrecording = true })
                                  };
        }
    }
}
