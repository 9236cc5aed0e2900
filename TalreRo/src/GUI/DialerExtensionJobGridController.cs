using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using TalreRo.Job;
using VeltaBex.GUI;
using VeltaBex.GartaTor;
using EltaTor;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;
using EltaTor.Templates.Listview;
using SearchMode = EltaTor.Templates.Grid.Data.SearchMode;

namespace TalreRo.GUI
{
    /// <summary>
    /// The grid is registered under the Name constant, so the controller route and any references
    /// to "JobGrid" depend on this value.
    /// </summary>
    [ControllerExport(Name)]
    class DialerExtensionJobGridController : GenericGridController<JobGridFilterProperties>
    {
        public const string Name = "JobGrid";
        private IDialerGUIService _guiService;
        private IPBXGUIService _pbxguiService;
        private VeltaBex.CountryCode.ICountryCodeService _countryCodeService;

        /// <summary>
        /// Constructor of grid controller
        /// </summary>
        public DialerExtensionJobGridController()
        {
            // A new instance's fields are always null at this point, so each check always passes
            // and every instance creates its own three WCF service clients.
            if (_guiService == null)
            {
                _guiService = CreateWCFService<IDialerGUIService>();
            }
            if (_pbxguiService == null)
            {
                _pbxguiService = CreateWCFService<IPBXGUIService>();
            }
            if (_countryCodeService == null)
            {
                _countryCodeService = CreateWCFService<VeltaBex.CountryCode.ICountryCodeService>();
            }
        }

        /// <summary>
        /// The extension ID is passed in as the search criterium with SearchMode.Id, so the grid
        /// lists only that extension's jobs.
        /// </summary>
        public ActionResult JobIndex(string id)
        {
            return Index(new JobGridFilterProperties() { SearchCriterium = id, SearchMode = SearchMode.Id });
        }

        /// <summary>
        /// Returns the page which lets you to import jobs from a file to the dialer extension
        /// </summary>
        /// <returns>Returns the page which lets you to import jobs from a file to the dialer extension</returns>
        public ViewResult GetImportPage()
        {
            return View("~/GUI/Views/ImportPage.cshtml");
        }

        /// <summary>
        /// Returns the page which lets you to export jobs from the dialer extension to a file
        /// </summary>
        /// <returns>Returns the page which lets you to export jobs from the dialer extension to a file</returns>
        public ViewResult GetExportPage()
        {
            // The format names come straight from the SerializationFormat enum, so ExportRequest
            // can parse the user's choice back with Enum.TryParse.
            var exportFormats = Enum.GetNames(typeof(SerializationFormat)).ToList();
            var exportColumns = new Dictionary<string, string>();
            var columns = CreateColumnDefinitions();
            // Each key is a column's PropertyName and each value its display name, so the exported
            // names match the grid columns; a repeated PropertyName would throw on Add.
            foreach (var column in columns)
            {
                exportColumns.Add(column.PropertyName, column.Name);
            }

            return View("~/GUI/Views/ExportPage.cshtml", new ExportModel(exportFormats, exportColumns));
        }

        /// <summary>
        /// Lets you specify export options to export the jobs' information to a file
        /// </summary>
        /// <param name="id">The extension ID</param>
        /// <param name="exportFormat">The name of the serialization format</param>
        /// <param name="exportColumns">The column names of the jobs' properties that you wish to export, separated by semicolons</param>
        /// <returns>Returns a file which contains serialized jobs in the specified format</returns>
        public System.Web.Mvc.FileResult ExportRequest(string id, string exportFormat, string exportColumns)
        {
            SerializationFormat format;

            // An unrecognised format name returns null instead of a file.
            if (!Enum.TryParse(exportFormat, out format))
            {
                return null;
            }

            // Empty entries are dropped, so "A;;B;" gives ["A", "B"]; a null exportColumns throws
            // before the service is called.
            var columns = exportColumns.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            var filePath = _guiService.ExportRequest(id, format, columns);

            if (filePath == null)
            {
                return null;
            }

            // The attachment header is set only when none is present yet, so an existing
            // Content-Disposition is kept.
            if (HttpContext.Response.Headers["Content-Disposition"] == null)
            {
                HttpContext.Response.Headers["Content-Disposition"] = string.Format("attachment; filename={0}", Path.GetFileName(filePath));
            }

            // The content type is built from the lowercased enum name, so a format named "Csv"
            // gives "Content-Type: text/csv".
            return new System.Web.Mvc.FilePathResult(filePath, string.Format("Content-Type: text/{0}", format.ToString().ToLower()));
        }

        /// <summary>
        /// Imports jobs from a file by clearing the already saved jobs if specified
        /// </summary>
        /// <param name="importFile">The path of the upload folder where the import file can be found</param>
        /// <param name="clearExisting">If this parameter has a value then the existing jobs will be removed</param>
        /// <returns>Redirects to the jobs page of the dialer extension</returns>
        public ActionResult ImportRequest(string importExtensionId, string importFile, string clearExisting)
        {
            // The import runs only when both the extension ID and the upload name are given and
            // the resolved file exists; in every case the user is sent back to the jobs page.
            if (!string.IsNullOrEmpty(importExtensionId) && !string.IsNullOrEmpty(importFile))
            {
                var path = UploadUtility.GetPhysicalPath(importFile);

                if (System.IO.File.Exists(path))
                {
                    // Any non-null clearExisting value, even an empty string, clears the existing
                    // jobs, because a checkbox field is only posted when it is ticked.
                    _guiService.ImportRequest(importExtensionId, path, clearExisting != null);
                }
            }

            return Redirect(string.Format("/DialerExtensionDetails/DetailsIndex?subMenu=Jobs&id={0}", importExtensionId));
        }

        protected override GridDisplayProperties CreateDisplayProperties(JobGridFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = EltaTor.Templates.CategoryList.CategoryColor.DarkGreen,
                HeaderText = "Dialer jobs",
                SmallFont = true,
                GridImage = "/DllResources/MelleTra/GUI/Content/desktop.png"
            };
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
            {
                InstallURL = new ActionLink("Import", "javascript:showImportPage()"),
                ExtraButtonURL = new ActionLink("Export", "javascript:showExportPage()"),
                ExtraButtonUrlLeftFloated = true
            };
        }

        protected override GridControl CreateControlModel(JobGridFilterProperties filters, string controlID = null)
        {
            GridControl model = base.CreateControlModel(filters, controlID);
            model.ShowQuickSearch = true;
            model.JavascriptSources.Add("/DllResources/TalreRo/GUI/Scripts/dialerGrid.js");
            
            return model;
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            var columns = new List<IGridColumnDefinition>();
            columns.Add(new TextGridColumn("Date added", "StartTime") { Width = 150 });
            columns.Add(new TextGridColumn("Date completed", "EndTime") { Width = 150 });
            columns.Add(new TextGridColumn("Phone number", "PhoneNumber"));
            columns.Add(new TextGridColumn("Handling agent", "Agent"));
            columns.Add(new TextGridColumn("Status", "JobState") { Width = 100 });

            return columns;
        }

        /// <summary>
        /// With no extension ID in the search criterium there is nothing to look up, so an empty
        /// page and a row count of zero are returned.
        /// </summary>
        protected override List<IGridControlItem> OnUpdateItems(string gridId, JobGridFilterProperties gridProperties, out int rowCount)
        {
            if (gridProperties.SearchCriterium == null)
            {
                rowCount = 0;
                return new List<IGridControlItem>();
            }

            var jobList = new List<IGridControlItem>();
            // Only the requested page is fetched here, and the PhoneNumber and Agent values are
            // then rewritten as HTML before display.
            var allJobs = _guiService.GetJobsPaged(gridProperties.SearchCriterium, gridProperties.PageIndex, gridProperties.ItemsPerPage, gridProperties.General, gridProperties.OrderBy, gridProperties.OrderDirection == OrderDirection.Ascending);

            foreach (var job in allJobs)
            {
                JobGridModel jobModel = new JobGridModel(job);

                // Numbers shorter than 8 characters are shown as they are and are not sent to the
                // country code lookup.
                if (!string.IsNullOrEmpty(jobModel.PhoneNumber) && jobModel.PhoneNumber.Length >= 8)
                {
                    jobModel.PhoneNumber = _countryCodeService.GetCountryCodeInformationHtml(jobModel.PhoneNumber);
                }

                if (!string.IsNullOrEmpty(jobModel.Agent))
                {
                    var agentInfo = _pbxguiService.GetExtensionInfo(jobModel.Agent);

                    if (agentInfo != null)
                    {
                        // The agent link is built from the extension's details controller and
                        // action, with the agent ID as both the query value and the link text.
                        jobModel.Agent = string.Format("<a href='/{0}/{1}?id={2}'>{2}</a>", agentInfo.DetailsURL.Controller, agentInfo.DetailsURL.Action, jobModel.Agent);

                        // The owning user's link is added only for SIP extensions that have a user
                        // ID.
                        if (agentInfo.DisplayType == "SIP extension" && !string.IsNullOrEmpty(agentInfo.UserID))
                        {
                            jobModel.Agent += string.Format(" (<a href='/UserDetails/Index?id={0}'>{0}</a>)", agentInfo.UserID);
                        }
                    }
                }

                jobList.Add(jobModel);
            }

            // The total row count ignores the quick-search text and counts every job of the
            // extension, so the pager can show more rows than the search matches.
            rowCount = _guiService.GetJobs(gridProperties.SearchCriterium).Count();

            return jobList;
        }

        /// <summary>
        /// The search criterium holds the extension ID, and removeRules is ignored.
        /// </summary>
        protected override void OnDeleteItems(JobGridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
            _guiService.DeleteJobs(gridProperties.SearchCriterium, ids);
        }
    }
}
