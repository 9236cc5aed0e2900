/*
 * Drives the IP blacklist grid page by setting up the page model, columns and display options. It
 * then fills rows by asking the blacklist GUI service for a page of rule configs and turning each
 * into a BlacklistEntry. The service is created once per controller through CreateWCFService and
 * also removes checked rows. The Add link and each row's Configure link both lead to
 * BlacklistEntryCreator.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using ZenvoNo.GUI.Security.BlacklistEntry;
using ZenvoNo.GUI.Security.Interfaces;
using VeltaBex;
using GarmeNia;
using EltaTor;
using EltaTor.Templates.Grid;

namespace ZenvoNo.GUI.Security.Blacklist
{
    [EltaTor.ControllerExport(Name)]
    class BlacklistGridController : GridController
    {
        public const string Name = "Blacklist";
        private readonly IBlacklistGUIService guiService;

        public BlacklistGridController()
            : base()
        {
            guiService = base.CreateWCFService<IBlacklistGUIService>();
        }

        protected override EltaTor.Templates.Grid.GridPageModelData CreatePageModel(string gridId)
        {
            // The Add button opens BlacklistEntryCreator's Index with no route values, so no
            // existing rule ID is passed.
            GridPageModelData _model = new GridPageModelData()
            {
                InstallURL = new ActionLink("Add", "Index", "BlacklistEntryCreator", null),
                AjaxNavigation = true
            };
            return _model;
        }

        protected override IEnumerable<EltaTor.Templates.Grid.IGridColumnDefinition> CreateColumnDefinitions()
        {
            // Each second argument equals the name of a BlacklistEntry property, the row type
            // OnUpdateItems produces; the Configure column reads the ActionLink built in
            // ToBlacklistEntry.
            List<IGridColumnDefinition> _columns = new List<IGridColumnDefinition>()
            {
                new TextGridColumn("Rule name", "ProfileName"),
                new TextGridColumn("Blocked IP address(es)", "HostsOrIPs"),
                new TextGridColumn("Expiration date", "ExpirationDate"),
                new LinkGridColumn("Configure", "ConfigLink"),
                new TextGridColumn("Description", "Description")
            };
            return _columns;
        }

        protected override EltaTor.Templates.Grid.GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            GridDisplayProperties props = new GridDisplayProperties()
                                              {
                                                  CanCheckItems = true,
                                                  ShowRowNumbers = true,
                                                  GridColor = EltaTor.Templates.CategoryList.CategoryColor.Blue,
                                                  HeaderText = "IP Blacklist",
                                                  GridImage = "/DllResources/ZenvoNo/GUI/Content/header_ipblacklist_icon.png",
                                                  GridImageMargin = "-2px 5px 0px 0px"
                                              };
            return props;
        }

        protected override EltaTor.Templates.Grid.GridControl CreateControlModel(GridFilterProperties filters, string controlID = null)
        {
            // The base control is built first, and the blacklist script is added to its sources
            // rather than replacing them.
            var _control = base.CreateControlModel(filters, controlID);
            _control.JavascriptSources.Add("/DllResources/ZenvoNo/GUI/Scripts/blacklist.js");
            return _control;
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId,GridFilterProperties gridProperties, out int rowCount)
        {
            var blacklist_entry_list = guiService.GetPage(gridProperties);
            // rowCount comes from the service's result, not from counting the converted items.
            rowCount = blacklist_entry_list.RowCount;
            // Cast is needed because the list must hold IGridControlItem, while Select yields
            // BlacklistEntry.
            return blacklist_entry_list.Items.Select(t => t.ToBlacklistEntry()).Cast<IGridControlItem>().ToList();
        }

        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            // All selected IDs go to the service in a single call.
            guiService.RemoveMultiple(ids);
        }
    }
}
