/*
 * Serves the grid of outside lines and the pages for installing a new one, in the same way as the
 * extensions grid. The grid base class calls the overrides here for columns, display settings and
 * deletion, and for a page of rows from the PBX service's outside-line query. Deletion goes
 * through the same service call used for extensions. The install pages list the categories
 * registered for the OutsideLine type, sorted by Order, with the items in each category sorted the
 * same way.
 */
namespace ZenvoNo.GUI.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Web.Mvc;

    using VeltaBex.GUI;
    using VeltaBex.GUI.Extension;

    using GarmeNia.ServiceLocator;

    using EltaTor;
    using EltaTor.BreadCrumbs;
    using EltaTor.Templates.CategoryList;
    using EltaTor.Templates.EntityList;
    using EltaTor.Templates.Grid;

    [Export(typeof(IBreadCrumbsController)), ControllerExport("OutsideLines")]
    internal class OutsideLinesController : GenericGridController<ExtensionsFilterProperties>, IBreadCrumbsController
    {
        public const string Name = "OutsideLines";

        private readonly IPBXGUIService pbxService = null;

        private readonly List<string> extensionsNames;

        public OutsideLinesController()
        {
            this.pbxService = this.CreateWCFService<IPBXGUIService>();
            // Reads the type names registered for OutsideLine, not for the default Extension type,
            // once at construction.
            this.extensionsNames =
                ServiceLocator.GetService<IExtensionCategoryContainer>().GetExtensionTypes(ExtensionType.OutsideLine).ToList();
        }

        [BreadCrumbs("Home", "Outside lines", "/" + OutsideLinesController.Name + "/Index")]
        public override ActionResult Index(ExtensionsFilterProperties filters = null)
        {
            return base.Index(filters);
        }

        [BreadCrumbs("Outside lines", "Install new outside line", "/" + OutsideLinesController.Name + "/Install")]
        public ActionResult Install()
        {
            CategoryListControl listControl = this.GetListControl();
            return this.CategoryList(listControl);
        }

        /// <summary>
        /// This grid has no user column, and the Client field is shown under the heading
        /// Identification.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            var columnDefinitions = new System.Collections.Generic.List<IGridColumnDefinition>
                                        {
                                            new LinkGridColumn("Connection Name", "Datasheet") { Width = 160 },
                                            new TextGridColumn("Type", "Type") { Width = 200 },
                                            new ImageGridColumn("Status", "GridIcon") { Width = 50 },
                                            new TextGridColumn(string.Empty, "Status"),
                                            new TextGridColumn("Identification", "Client"),
                                            new LinkGridColumn("Calls", "Calls")
                                        };
            return columnDefinitions;
        }

        protected override GridDisplayProperties CreateDisplayProperties(ExtensionsFilterProperties filters)
        {
            var properties = new GridDisplayProperties { CanCheckItems = true, ShowRowNumbers = true, GridColor = CategoryColor.Blue, HeaderText = "Outside lines", GridImage = "/Content/_images/home/telephonelines.png"};
            return properties;
        }

        protected override System.Collections.Generic.List<IGridControlItem> OnUpdateItems(string gridId, ExtensionsFilterProperties gridProperties, out int rowCount)
        {
            return this.GetEntityList(gridProperties, out rowCount);
        }

        protected override void OnDeleteItems(ExtensionsFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            // Deletes through the same service call as the extensions grid and forwards
            // isRemoveRules unchanged.
            this.pbxService.DeleteExtensions(ids, isRemoveRules);
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
                       {
                           InstallURL =
                               new ActionLink("Install new", "Install", OutsideLinesController.Name)
                       };
        }

        protected override GridControl CreateControlModel(ExtensionsFilterProperties filters, string controlID)
        {
            var gridControlModel = base.CreateControlModel(filters, controlID);
            gridControlModel.ShowQuickSearch = true;
            return gridControlModel;
        }

        private System.Collections.Generic.List<IGridControlItem> GetEntityList(ExtensionsFilterProperties properties, out int rowCount)
        {
            // Pages the same way as the extensions grid. The direction is sent as the text ASC or
            // DESC, and RowCount is the service's total rather than the size of this page.
            ExtensionInfoResult extensionInfoResult = pbxService.GetOutsideLines(properties.PageIndex, properties.ItemsPerPage, properties.OrderBy, properties.OrderDirection == OrderDirection.Ascending ? "ASC" : "DESC", GetSearchCriteria(properties));
            rowCount = extensionInfoResult.RowCount;

            var entityList = new System.Collections.Generic.List<IGridControlItem>();
            foreach (var extensionInfo in extensionInfoResult.PageExtensionInfos)
            {
                // Unlike the extensions grid, the calls link is built with no null checks, so
                // every outside line must carry a CallInfoUrl. The description slot gets an empty
                // string and the user link gets null.
                entityList.Add(new Entity(extensionInfo.Id, extensionInfo.Name, extensionInfo.Status, extensionInfo.DisplayType, new ActionLink(extensionInfo.Name, extensionInfo.DetailsURL.Action, extensionInfo.DetailsURL.Controller, new { id = extensionInfo.Id }), extensionInfo.GridIconUrl, string.Empty, string.Empty, extensionInfo.ClientInfo, new ActionLink(extensionInfo.CallInfoUrl.Header, extensionInfo.CallInfoUrl.Action, extensionInfo.CallInfoUrl.Controller, new { id = extensionInfo.Id}), null));
            }

            return entityList;
        }

        private CategoryListControl GetListControl()
        {
            var list = new CategoryListControl("Install new outside line", CategoryColor.Blue);

            List<CategoryList> categoryLists =
                ServiceLocator.GetService<IExtensionCategoryContainer>().GetCategoryLists(ExtensionType.OutsideLine);
            // Sorts the categories again by Order, then sorts each category's items in place by
            // Order. For example, items with orders 5, 1 and 3 end up as 1, 3, 5.
            categoryLists.Sort(CompareCategoryListByOrder);

            foreach (var listCategoryList in categoryLists)
            {
                listCategoryList.Items.Sort(CompareCategoryListItemByOrder);
            }

            list.Categories.AddRange(categoryLists);

            return list;
        }

        public ActionResult HomeInstall()
        {
            var list = this.GetListControl();
            // Builds the same list as Install, rendered for the home page with the short
            // descriptions.
            list.UseShortDescription = true;
            return this.CategoryListHome(list);
        }

        public static int CompareCategoryListByName(CategoryList x, CategoryList y)
        {
            // Compares by character code, so uppercase letters sort before lowercase ones: "B"
            // comes before "a".
            return string.CompareOrdinal(x.CategoryName, y.CategoryName);
        }

        public static int CompareCategoryListItemByName(CategoryListItem x, CategoryListItem y)
        {
            return string.CompareOrdinal(x.DisplayName, y.DisplayName);
        }

        public static int CompareCategoryListByOrder(CategoryList x, CategoryList y)
        {
            // A three-way comparison on Order that gives -1, 0 or 1. Equal orders return 0, which
            // leaves their relative position to the unstable List.Sort.
            if (x.Order == y.Order)
            {
                return 0;
            }
            else if (x.Order < y.Order)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public static int CompareCategoryListItemByOrder(CategoryListItem x, CategoryListItem y)
        {
            if (x.Order == y.Order)
            {
                return 0;
            }
            else if (x.Order < y.Order)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        private static SearchCriteria<ExtensionInfo> GetSearchCriteria(ExtensionsFilterProperties properties)
        {
            ExtensionGUIStatusType statusType;
            // A null, empty or unrecognised status string falls back to All. The parse is
            // case-sensitive and also accepts a numeric value.
            if (!Enum.TryParse<ExtensionGUIStatusType>(properties.ExtStatus, out statusType))
            {
                statusType = ExtensionGUIStatusType.All;
            }

            // The example ExtensionInfo matches the one built by the extensions grid except for
            // its type, which is fixed to OutsideLine.
            var extensionSearchCriteria = new ExtensionInfo(ExtensionType.OutsideLine, properties.ExtId, string.Empty, properties.ExtType, properties.ExtStatusInfo, properties.ExtType, new ActionUrl(string.Empty, string.Empty, string.Empty), string.Empty, statusType, string.Empty, string.Empty, properties.Identification, null, null);
            return new SearchCriteria<ExtensionInfo>(extensionSearchCriteria, properties.General);
        }
    }
}
