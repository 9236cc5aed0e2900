/*
 * Serves the grid page that lists extensions, and the pages for picking a new extension to
 * install. The generic grid base class drives the page and calls back into the overrides here for
 * columns, display settings, row data and deletion. Row data comes from the PBX WCF service one
 * page at a time, and user names come from the user service, one lookup per row. The install pages
 * read the categories registered for the Extension type from the category container, then sort
 * both the categories and their items by Order before display.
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
    using VeltaBex.GUI.User;

    using GarmeNia.ServiceLocator;

    using EltaTor;
    using EltaTor.BreadCrumbs;
    using EltaTor.Templates.CategoryList;
    using EltaTor.Templates.EntityList;
    using EltaTor.Templates.Grid;

    [ControllerExport("Extensions"), Export(typeof(IBreadCrumbsController))]
    public class ExtensionsController : GenericGridController<ExtensionsFilterProperties>, IBreadCrumbsController
    {
        public const string Name = "Extensions";

        private readonly IPBXGUIService pbxService = null;

        private readonly IUserGUIService _userGUIService;

        private readonly List<string> extensionsNames;

        /// <summary>
        /// Creates the service proxies for each controller instance. The type names are copied from
        /// the container at construction, so this instance does not see types registered
        /// afterwards.
        /// </summary>
        public ExtensionsController()
        {
            this.pbxService = this.CreateWCFService<IPBXGUIService>();
            this.extensionsNames =
                ServiceLocator.GetService<IExtensionCategoryContainer>().GetExtensionTypes().ToList();
            this._userGUIService = CreateWCFService<IUserGUIService>();
        }

        [BreadCrumbs("Home", ExtensionsController.Name, "/Extensions/Index")]
        public override ActionResult Index(ExtensionsFilterProperties filters = null)
        {
            return base.Index(filters);
        }

        [BreadCrumbs(ExtensionsController.Name, "Install new extension", "/Extensions/Install")]
        public ActionResult Install()
        {
            CategoryListControl listControl = this.GetListControl();
            return this.CategoryList(listControl);
        }

        protected override System.Collections.Generic.IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            var columnDefinitions = new System.Collections.Generic.List<IGridColumnDefinition>
                                        {
                                            new LinkGridColumn("Phone number", "Datasheet") { Width = 120 },
                                            new LinkGridColumn("User", "User"),
                                            new TextGridColumn("Type", "Type") { Width = 150 },
                                            new ImageGridColumn("Status", "GridIcon") { Width = 50 },
                                            new TextGridColumn(string.Empty, "Status"),
                                            new TextGridColumn("Client", "Client"),
                                            new LinkGridColumn("Calls", "Calls")
                                        };
            return columnDefinitions;
        }

        protected override GridDisplayProperties CreateDisplayProperties(ExtensionsFilterProperties filters)
        {
            var properties = new GridDisplayProperties { CanCheckItems = true, ShowRowNumbers = true, GridColor = CategoryColor.Green, HeaderText = ExtensionsController.Name, GridImage = "/DllResources/MelleTra/GUI/Content/desktop.png"};
            return properties;            
        }

        protected override System.Collections.Generic.List<IGridControlItem> OnUpdateItems(string gridId, ExtensionsFilterProperties gridProperties, out int rowCount)
        {
            return this.GetEntityList(gridProperties, out rowCount);
        }

        /// <summary>
        /// The ids and the isRemoveRules flag go to the service unchanged, and the service decides
        /// what removing rules means.
        /// </summary>
        protected override void OnDeleteItems(ExtensionsFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            this.pbxService.DeleteExtensions(ids, isRemoveRules);
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
                       {
                           InstallURL =
                               new ActionLink("Install new", "Install", ExtensionsController.Name)
                       };
        }

        protected override GridControl CreateControlModel(ExtensionsFilterProperties filters, string controlID)
        {
            var gridControlModel = base.CreateControlModel(filters, controlID);
            // Turns on the quick search box on top of the settings the base class builds.
            gridControlModel.ShowQuickSearch = true;
            return gridControlModel;
        }

        private System.Collections.Generic.List<IGridControlItem> GetEntityList(ExtensionsFilterProperties filters, out int rowCount)
        {
            // Sends the sort direction as the text ASC or DESC, and any direction other than
            // Ascending becomes DESC. The filter object is built by GetSearchCriteria below.
            ExtensionInfoResult extensionInfoResult = pbxService.GetExtensionInfos(filters.PageIndex, filters.ItemsPerPage, filters.OrderBy, filters.OrderDirection == OrderDirection.Ascending ? "ASC" : "DESC", GetSearchCriteria(filters));
            // RowCount is the total that the service reports, not the size of this page, so the
            // grid can page through the whole result.
            rowCount = extensionInfoResult.RowCount;
            var entityList = new System.Collections.Generic.List<IGridControlItem>();
            foreach (var extensionInfo in extensionInfoResult.PageExtensionInfos)
            {
                ActionLink usInfo = null;
                // Builds the calls link only when the URL and both its action and controller are
                // set. Otherwise the row gets null in that position.
                if(extensionInfo.CallInfoUrl != null && extensionInfo.CallInfoUrl.Action!=null && extensionInfo.CallInfoUrl.Controller!=null)
                { 
                    usInfo = new ActionLink(extensionInfo.CallInfoUrl.Header, extensionInfo.CallInfoUrl.Action, extensionInfo.CallInfoUrl.Controller, new {id = extensionInfo.Id});
                }

                // DetailsURL is read without a null check, so every result must carry one.
                var extensionLink = new ActionLink(extensionInfo.Name, extensionInfo.DetailsURL.Action, extensionInfo.DetailsURL.Controller, new { id = extensionInfo.Id });
                ActionLink userLink = null;

                // Looks up the user once for each row that has a user id. Rows with no id, or
                // whose user is not found, get a null user link.
                if (!string.IsNullOrEmpty(extensionInfo.UserID))
                {
                    var user = _userGUIService.Get(extensionInfo.UserID);
                    if (user != null)
                    {
                        userLink = new ActionLink(user.ContactDetails.FullName, "DetailsIndex", "UserDetails", new {id = extensionInfo.UserID});
                    }
                }

                entityList.Add(new Entity(extensionInfo.Id, extensionInfo.Name, extensionInfo.Status, extensionInfo.DisplayType, extensionLink, extensionInfo.GridIconUrl, string.Empty, extensionInfo.Description, extensionInfo.ClientInfo, usInfo, userLink));
            }
            return entityList;
        }

        private CategoryListControl GetListControl()
        {
            var list = new CategoryListControl("Install new extension", CategoryColor.Green);

            List<CategoryList> categoryLists = ServiceLocator.GetService<IExtensionCategoryContainer>().GetCategoryLists(ExtensionType.Extension);
            // The container already returns the lists sorted by Order, and this sorts them again
            // on the same key. The loop below then sorts each category's Items in place by Order.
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
            // Builds the same category list as Install, but renders it for the home page with the
            // short descriptions.
            list.UseShortDescription = true;
            return this.CategoryListHome(list);
        }

        public static int CompareCategoryListByName(CategoryList x, CategoryList y)
        {
            // Compares by character code rather than by culture. For example, "Zoo" sorts before
            // "apple" because 'Z' (90) is below 'a' (97).
            return string.CompareOrdinal(x.CategoryName, y.CategoryName);
        }

        public static int CompareCategoryListItemByName(CategoryListItem x, CategoryListItem y)
        {
            return string.CompareOrdinal(x.DisplayName, y.DisplayName);
        }

        public static int CompareCategoryListByOrder(CategoryList x, CategoryList y)
        {
            // Returns -1, 0 or 1 rather than a difference. For example, Order 3 against Order 5
            // gives -1.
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
            // A null, empty or unrecognised status string falls back to All. Enum.TryParse in this
            // form is case-sensitive, and it also accepts a numeric value.
            if (!Enum.TryParse<ExtensionGUIStatusType>(properties.ExtStatus, out statusType))
            {
                statusType = ExtensionGUIStatusType.All;
            }

            // Builds an example ExtensionInfo that serves as the filter, with its type fixed to
            // Extension. ExtType fills two of its slots, and the remaining slots are empty
            // strings, empty URLs or null.
            var extensionSearchCriteria = new ExtensionInfo(ExtensionType.Extension, properties.ExtId, string.Empty, properties.ExtType, properties.ExtStatusInfo, properties.ExtType, new ActionUrl(string.Empty, string.Empty, string.Empty), string.Empty, statusType, string.Empty, string.Empty, properties.Identification, null, null);
            // The free-text General value is passed to the criteria alongside the example object.
            return new SearchCriteria<ExtensionInfo>(extensionSearchCriteria, properties.General);
        }
    }
}
