/*
 * Shows every stored TLS certificate config as a grid row with its address and a Configure link,
 * plus an Add link that opens the config generator for a new entry. One GUI service, created in
 * the constructor, serves both loading the rows and deleting them. Rows are TLSGridEntry objects,
 * so a null address appears as "ANY ADDRESS".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaTor;
using EltaTor.Templates.Grid;
using EltaTor.Templates;

namespace ZenvoNo.GUI.TLSCertificates
{
    [ControllerExport(Name = Name)]
    class TLSCertificateGridController : GridController
    {
        public const string Name = "TLSCertificateGrid";

        /// <summary>
        /// Shared by OnUpdateItems and OnDeleteItems.
        /// </summary>
        private readonly ITLSCertificateGUIService guiService;

        public TLSCertificateGridController()
        {
            this.guiService = CreateWCFService<ITLSCertificateGUIService>();
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            // The Add link passes no id to the generator's Index, so it opens a new entry rather
            // than an existing one.
            return new GridPageModelData()
            {
                InstallURL = new ActionLink("Add", "Index", TLSCertificateConfigGenerator.Name, null),
                AjaxNavigation = true
            };
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount)
        {
            // All configs are loaded without paging, so the row count equals the number of items
            // returned.
            List<IGridControlItem> items = guiService.GetAllConfig().Select(item => new TLSGridEntry(item)).Cast<IGridControlItem>().ToList();
            rowCount = items.Count;
            return items;
        }
        
        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // The second arguments match TLSGridEntry's property names, Address and ConfigLink.
            List<IGridColumnDefinition> columns = new List<IGridColumnDefinition>() { new TextGridColumn("Address", "Address"), new LinkGridColumn("Configure", "ConfigLink") };
            return columns;
        }

        protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            // Checkable rows are turned on here, unlike the message template grid, where deletion
            // does nothing.
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = EltaTor.Templates.CategoryList.CategoryColor.Orange,
                HeaderText = "TLS certificates",
                GridImage = "/DllResources/ZenvoNo/GUI/Content/header_ipblacklist_icon.png",
                GridImageMargin = "-2px 5px 0px 0px",
            };
        }

        /// <summary>
        /// Removes the selected certificate configs by id. The removeRules flag is ignored.
        /// </summary>
        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            // The ids are passed on unchanged, so an empty selection still reaches the service.
            this.guiService.RemoveMultiple(ids);
        }
    }
}
