using VeltaBex.Telephones;
using OzTelephonePlugin.GUI.Models;
using EltaTor;
using EltaTor.Templates.Grid;
using System.Collections.Generic;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Grid.Data;

namespace OzTelephonePlugin.GUI.Controllers
{

    class TelephoneFilterProperties : GridFilterProperties
    {
        public string General { get; set; }

        public TelephoneFilterProperties()
        {
            // Quick search matches a row if any field matches.
            SearchMode = SearchMode.Or;
        }
    }


    /// <summary>
    /// This controller is responsible for supplying the logic behind the Grid filled with phones.
    /// </summary>
    [ControllerExport("TelephoneGrid")]
    class TelephoneGridController : GenericGridController<TelephoneFilterProperties>
    {
        public const string Name = "TelephoneGrid";
        private ITelephoneGUIService _guiService;

        public TelephoneGridController()
        {

            // This always runs, because the field is never set before the constructor body.
            if (_guiService == null)
            {

                _guiService = CreateWCFService<ITelephoneGUIService>();

            }
        }

        /// <summary>
        /// Fills in the parameters of the Grid for displaying.
        /// </summary>
        /// <param name="filters">Filters if any</param>
        protected override GridDisplayProperties CreateDisplayProperties(TelephoneFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = CategoryColor.Orange,
                HeaderText = "Phones",
                SmallFont = true,
                GridImage = "/DllResources/OzTelephonePlugin/GUI/Content/header_phones.png",
                GridImageMargin = "-7px 5px 0px 0px"
            };
        }

        /// <summary>
        /// Fills in the Grid control
        /// </summary>
        /// <param name="filters">Filters if any</param>
        /// <param name="controlID">Id of the control</param>
        protected override GridControl CreateControlModel(TelephoneFilterProperties filters, string controlID = null)
        {
            GridControl controlModel = base.CreateControlModel(filters, controlID);
            controlModel.ShowQuickSearch = true;
            // phones.js provides loadConfigForm and launchPhoneInterface, which the row links
            // call.
            controlModel.JavascriptSources.Add("/DllResources/OzTelephonePlugin/GUI/Scripts/phones.js");

            return controlModel;
        }

        /// <summary>
        /// Fills in some information of the page
        /// </summary>
        protected override GridPageModelData CreatePageModel(string gridId)
        {
            
            return new GridPageModelData
            {
                InstallURL = new ActionLink("Add phone", "javascript:loadConfigForm('')")
            };
        }

        /// <summary>
        /// Here we construct an object as the the requested data on the Grid.
        /// </summary>
        /// <param name="gridId">The id of the Grid</param>
        /// <param name="gridProperties">Filters</param>
        /// <param name="rowCount">How many items altogether.</param>
        /// <returns>The requested information for the grid</returns>
        protected override List<IGridControlItem> OnUpdateItems(string gridId, TelephoneFilterProperties gridProperties, out int rowCount)
        {
            var resultList = new List<IGridControlItem>();
          

            // The service does the paging, filtering by the General quick-search text and sorting,
            // so only one page is built here.
            var phoneConfigs = _guiService.GetPhoneConfigs(gridProperties.PageIndex, gridProperties.ItemsPerPage, gridProperties.General, gridProperties.OrderBy, gridProperties.OrderDirection == OrderDirection.Ascending);
            TelephoneGridModel model;
            string manufacturerInfo;
            foreach (var phoneConfig in phoneConfigs)
            {
                model = new TelephoneGridModel(phoneConfig);
                // Looked up by the address string after the "Unresolved" substitution.
                manufacturerInfo = _guiService.GetMacManufacturerInformationHtml(model.MacAddress);
                if (!string.IsNullOrEmpty(manufacturerInfo))
                {
                    model.MacAddress = manufacturerInfo;
                }
                resultList.Add(model);
            }

            // The row count is that of the phones the General filter matches, so the pager counts the filtered rows.
            rowCount = string.IsNullOrEmpty(gridProperties.General) ? _guiService.GetCount() : _guiService.GetPhoneConfigs(0, int.MaxValue, gridProperties.General, null, true).Count;
            return resultList;
        }

        /// <summary>
        /// If the use checks ckecboxes and  clicks on the delete button of the dataGrid. This function is called.
        /// </summary>
        /// <param name="ids">IDs of the items that the user wants to remove.</param>
        protected override void OnDeleteItems(TelephoneFilterProperties gridProperties, string[] ids, bool removeRules)
        {
            // The removeRules flag is not passed on, and the IDs removed are the location IDs set
            // in TelephoneGridModel.
            _guiService.RemoveMultiple(ids);
        }

        /// <summary>
        /// Fills in the columns of the grid.
        /// </summary>
        /// <returns>Column definitions</returns>
        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // The second argument of each column must match a TelephoneGridModel property name.
            return new List<IGridColumnDefinition>
            {
                new TextGridColumn("Model","Model"),
                new LinkGridColumn("SIP Account", "SipAccount"),
                new TextGridColumn("IP Address","IPAddress"), 
                new TextGridColumn("MAC Address","MacAddress"), 
                new TextGridColumn("User Agent","UserAgent"), 
                new TextGridColumn("Last Seen","LastSeen"), 
                new LinkGridColumn("Configure", "Configure"),
                new LinkGridColumn("Web interface", "ConfigUrl"), 
            };
        }

    }
}
