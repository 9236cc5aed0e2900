/*
 * Backs the call history grid page and its downloads. The constructor creates a WCF proxy for each
 * service the actions use. The recording and packet log actions find a call history entry by id
 * and resolve it to one file, zipping several files or a whole directory through the zipper
 * service when needed. They set a Content-Disposition header if none exists and return a
 * FilePathResult, or null when any step finds nothing. The grid overrides supply the columns,
 * display settings and scripts, and GetSearchCriteria turns filter properties into a search with a
 * default window of the last fourteen days up to the end of today.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using VeltaBex;
using VeltaBex.GUI;
using VeltaBex.GUI.CallHistory;
using EltaTor;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;
using VeltaBex.CallHistory;
using EltaTor.Templates.CategoryList;

namespace MelleTra.GUI.CallHistory
{
    public abstract class AbstractCallHistoryController : GenericGridController<CallHistorySearchFilterProperties>
    {
        /// <summary>
        /// Proxies are created once per controller instance in the constructor and shared by every
        /// action and by derived controllers.
        /// </summary>
        protected IPBXGUIService PbxService;
        protected ICallGUIService GuiService;
        protected VeltaBex.CountryCode.ICountryCodeService CountryCodeService;
        protected IZipperGUIService ZipperGuiService;
        protected GarmeNia.Util.PacketLog.IPacketGUIService PacketGuiService;
        protected VeltaBex.Addressbook.IAddressbookGUIService AddressbookGuiService;

        public AbstractCallHistoryController()
        {
            PbxService = CreateWCFService<IPBXGUIService>();
            CountryCodeService = CreateWCFService<VeltaBex.CountryCode.ICountryCodeService>();
            GuiService = CreateWCFService<ICallGUIService>();
            ZipperGuiService = CreateWCFService<IZipperGUIService>();
            PacketGuiService = CreateWCFService<GarmeNia.Util.PacketLog.IPacketGUIService>();
            AddressbookGuiService = CreateWCFService<VeltaBex.Addressbook.IAddressbookGUIService>();
        }

        [AllowAnonymous]
        public FileResult GetRecordingFile(string id)
        {
            // A null entry or a null RecordingPath skips to the final return null.
            var entry = GuiService.GetCallHistoryEntry(id);
            if (entry != null && entry.RecordingPath != null)
            {
                string createdRecordingPath = null;
                // A semicolon marks a list of recordings: "a.wav;b.wav" is split into two paths
                // and zipped into one archive instead of being served directly.
                var isMultipleFile = entry.RecordingPath.Contains(';');
                // A single path is served only if the file exists on this machine; otherwise
                // createdRecordingPath stays null.
                if (!isMultipleFile && System.IO.File.Exists(entry.RecordingPath))
                {
                    createdRecordingPath = entry.RecordingPath;
                }
                else if (isMultipleFile)
                {
                    // The name puts the generated id first, then source, destination and dialed
                    // number, so two downloads of the same call get different archive names.
                    var zipfilename = string.Format("{3}_{0}_{1}_{2}.zip", entry.Source, entry.Destination, entry.DialedNumber, GarmeNia.Util.UniqueIdGenerator.GenerateId());
                    createdRecordingPath = ZipperGuiService.ZipContainFiles(zipfilename, entry.RecordingPath.Split(';'));
                }

                // Reached with null when a single file is missing or the zipper returned no path.
                if (createdRecordingPath == null)
                {
                    return null;
                }
                // An existing header is left as set; otherwise spaces become underscores, so "my
                // call.wav" is sent as "filename=my_call.wav".
                if (Response.Headers["Content-Disposition"] == null)
                {
                    Response.Headers["Content-Disposition"] = string.Format("filename={0}", System.IO.Path.GetFileName(createdRecordingPath).Replace(' ', '_'));
                }

                // The content type is chosen only by the path suffix: anything ending in "zip" is
                // served as an archive, everything else as audio.
                return !createdRecordingPath.EndsWith("zip")
                           ? new FilePathResult(createdRecordingPath, "Content-Type: audio/mpeg")
                           : new FilePathResult(createdRecordingPath, "Content-Type: application/zip, application/octet-stream");
            }
            return null;
        }

        public FileResult GetPacketLogs(string id)
        {

            // Both the log directory and the entry are needed, since the entry fields name the
            // archive.
            var packetLogPath = PacketGuiService.GetCallPacketLogDirectory(id);
            var entry = GuiService.GetCallHistoryEntry(id);
            if (packetLogPath != null && entry != null)
            {
                string zipfilename = string.Format("{3}_{0}_{1}_{2}.zip", entry.Source, entry.Destination, entry.DialedNumber, GarmeNia.Util.UniqueIdGenerator.GenerateId());
                // The whole log directory is zipped; a null path from the zipper means no
                // download.
                var zippath = ZipperGuiService.ZipDirectory(zipfilename, packetLogPath);
                if (zippath == null)
                {
                    return null;
                }
                if (Response.Headers["Content-Disposition"] == null)
                {
                    Response.Headers["Content-Disposition"] = string.Format("filename={0}", System.IO.Path.GetFileName(zippath).Replace(' ', '_'));
                }
                return new FilePathResult(zippath, "Content-Type: application/zip, application/octet-stream");
            }
            return null;
        }

        /// <summary>
        /// Returns nothing, so the caller gets no result of the delete.
        /// </summary>
        public void DeleteRecordingFile(string id)
        {
            GuiService.DeleteRecordingFile(id);
        }

        public ActionResult Prefilter(string extId)
        {
            // The extension id goes into the general text field, and the AND mode combines it with
            // the InCall state filter.
            var properties = new CallHistorySearchFilterProperties
            {
                General = extId,
                SessionState = "InCall",
                SearchMode = SearchMode.AND
            };
            CreateControlModel(properties, null);
            return Index(properties);
        }


        /// <summary>
        /// Returns an empty string when the log is unavailable or its directory is null, so the
        /// grid cell stays blank.
        /// </summary>
        protected string GetCallPacketLogHtml(string masterSessionId)
        {
            string isPacketLogAvailableHtml = string.Empty;
            if (!PacketGuiService.IsPacketLogAvailable(masterSessionId))
            {
                return isPacketLogAvailableHtml;
            }
            var packetLogPath = PacketGuiService.GetCallPacketLogDirectory(masterSessionId);
            if (packetLogPath != null)
            {
                // The image id and the getWiresharkLog argument both carry the master session id,
                // letting the client script request that call's log.
                isPacketLogAvailableHtml = string.Format("  <span style='cursor: pointer;' ><img id='ws_{0}' src='/Content/_images/wireshark_icon.png' alt='download wireshark' title='Download wireshark log' style='margin: 0px !important' onclick=\"getWiresharkLog('{0}')\" /></span>", masterSessionId);
            }
            return isPacketLogAvailableHtml;
        }


        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData();
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // Columns appear in the grid in the order they are added; "Manage" and "Details" are
            // link columns.
            List<IGridColumnDefinition> columns = new List<IGridColumnDefinition>();
            columns.Add(new SQLGridColumn("Start time", "STime", "StartTime") { Width = 150 });
            columns.Add(new TextGridColumn("Source", "Source"));
            columns.Add(new TextGridColumn("Caller ID", "Caller"));
            columns.Add(new SQLGridColumn("Dialed", "DialedNumber", "DialedNumber"));
            columns.Add(new TextGridColumn("Destination", "Destination"));
            columns.Add(new SQLGridColumn("Duration", "Duration", "Duration") { Width = 75 });
            columns.Add(new SQLGridColumn("Call state", "SessionState", "SessionState") { Width = 90 });
            columns.Add(new LinkGridColumn("Manage", "CloseSession") { Width = 70 });
            columns.Add(new TextGridColumn("Recording", "RecordingPath"));
            columns.Add(new LinkGridColumn("Details", "Details") { Width = 70 });
            return columns;
        }


        protected override GridDisplayProperties CreateDisplayProperties(CallHistorySearchFilterProperties filters)
        {
            return new GridDisplayProperties()
            {
                CanCheckItems = false,
                ShowRowNumbers = true,
                GridColor = CategoryColor.gray,
                HeaderText = TabText,
                SmallFont = true,
                RefreshInterval = 1000,
                GridImage = "/DllResources/MelleTra/GUI/Content/desktop.png"
            };
        }

        /// <summary>
        /// Used as the grid header; derived controllers override it to retitle the grid.
        /// </summary>
        protected virtual string TabText
        {
            get { return "Call history"; }
        }


        protected override GridControl CreateControlModel(CallHistorySearchFilterProperties filters, string controlID = null)
        {
            // The base model is kept, with only auto update switched off and the two call history
            // scripts added after the base script list.
            var model = base.CreateControlModel(filters, controlID);
            model.AutoUpdate = false;

            model.JavascriptSources.Add("/DllResources/MelleTra/GUI/Scripts/details.js");
            model.JavascriptSources.Add("/DllResources/MelleTra/GUI/Scripts/callHistory.js");
            return model;
        }

        /// <summary>
        /// Left empty, so delete requests from the grid remove no entries.
        /// </summary>
        protected override void OnDeleteItems(CallHistorySearchFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
        }

        public ActionResult GetCallHistory(string masterSessionId)
        {
            var entries = GuiService.GetInfo(masterSessionId);
            var json = Json(entries);
            // MVC's Json result rejects GET requests unless AllowGet is set, and this action is
            // meant to be called that way.
            json.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            return json;
        }

        protected static SearchCriteria<CallHistoryEntry> GetSearchCriteria(CallHistorySearchFilterProperties properties)
        {
            Ozeki.VoIP.PBX.Session.SessionState sessionState;

            // A null or unrecognised state name falls back to NONE.
            if (!Enum.TryParse(properties.SessionState, out sessionState))
            {
                sessionState = Ozeki.VoIP.PBX.Session.SessionState.NONE;
            }

            string dateTimeFrom = properties.GetFromDateTime();
            if (dateTimeFrom == null)
            {
                // The default start is midnight fourteen days back: if today is the 20th, the
                // search starts on the 6th at 00:00:00.
                dateTimeFrom = DateTime.Today.Subtract(new TimeSpan(14, 0, 0, 0)).ToString("yyyy-MM-dd 00:00:00");
            }
            // ParseExact accepts only this exact format, so a filter value in any other layout
            // throws a FormatException.
            var from = DateTime.ParseExact(dateTimeFrom,
                        "yyyy-MM-dd HH:mm:ss", null);

            string dateTimeTo = properties.GetToDateTime();
            if (dateTimeTo == null)
            {
                // The default end is the last second of today, so the window covers the whole
                // current day.
                dateTimeTo = DateTime.Today.ToString("yyyy-MM-dd 23:59:59");
            }
            var to = DateTime.ParseExact(dateTimeTo, "yyyy-MM-dd HH:mm:ss", null);

            // The pattern carries the start time; the end time is set on the criteria, and the
            // general text is passed separately from the per-field values.
            var searchPattern = new CallHistoryEntry(properties.Source, properties.Caller, properties.Callee, properties.Destination, sessionState, from);
            var searchCriteria = new SearchCriteria<CallHistoryEntry>(searchPattern, properties.General) { DateTimeTo = to };

            return searchCriteria;
        }
    }
}
