/*
 * Fills the yellow "Extensions" column of the home page from the PBX GUI service, which the base
 * column controller provides. OnUpdateItems asks the service for one sorted, searched page and
 * turns each extension into an Entity grid row. GetAllCount and NeedToShowInstall query without a
 * search filter. When NeedToShowInstall reports that only the default setup exists,
 * CreatePageModel removes the search field so the column shows the install prompt instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeltaBex;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using VeltaBex.Util;
using CyraLia.Models.Home;

using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.EntityList;
using EltaTor.Templates.Grid;

namespace CyraLia.Controllers.Home
{
    public class ExtensionsColumnController : AbstractColumnController
    {
        protected override string Title
        {
            get { return "Extensions"; }
        }

        protected override CategoryColor Color
        {
            get { return CategoryColor.Yellow; }
        }

        public override string ItemTemplate
        {
            get { return "Home/ExtensionItem"; }
        }


        protected override CyraLia.Models.Home.HomeColumnModel CreatePageModel()
        {
            var model = new CyraLia.Models.Home.HomeColumnModel
            {
                Title = this.Title,
                ImagePath = "/DllResources/MelleTra/GUI/Content/desktop.png",
                AddLink = new ActionLink("Add", "Install", "Extensions"),
                DetailsLink = new ActionLink("Details", "Index", "Extensions"),
                InstallType = "extension",
                InitialInstallText = "Please install an extension",
                SearchTemplate = "Home/SearchField",
                Color = CategoryColor.Yellow,
                InstallPartial = new EltaTor.PostURL("HomeInstall", "Extensions")
            };

            try
            {
                // Any exception from the service check is swallowed, and the model then keeps its
                // search field.
                if (this.NeedToShowInstall())
                {
                    model.SearchTemplate = null;
                }
            }
            catch { }

            return model;
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties filters, out int rowCount)
        {
            var result = new List<IGridControlItem>();

            // Maps the grid's order direction to the "ASC"/"DESC" strings the service expects; the
            // free-text search criterion is passed without a field selector.
            var extensions = this.PbxGuiService.GetExtensionInfos(filters.PageIndex, filters.ItemsPerPage, filters.OrderBy,
                filters.OrderDirection == OrderDirection.Ascending ? "ASC" : "DESC", new SearchCriteria<ExtensionInfo>(null, filters.SearchCriterium));

            this.PbxGuiService.GetExtensionsByType(ExtensionType.Extension);
            rowCount = extensions.RowCount;

            // Each row uses the extension Id as both of the first two Entity arguments.
            foreach (ExtensionInfo extension in extensions.PageExtensionInfos)
            {
                // Extensions with call info show their display name and get a second link keyed by
                // extensionId. Those without show their description and have no second link.
                if (extension.CallInfoUrl != null)
                {
                    result.Add(new Entity(extension.Id, extension.Id, extension.Status, extension.DisplayType, new ActionLink("View", extension.DetailsURL.Action, extension.DetailsURL.Controller, new { id = extension.Id }),
                        string.Empty, extension.StatusIconURL, extension.DisplayName, extension.ClientInfo, new ActionLink(extension.CallInfoUrl.Header, extension.CallInfoUrl.Action, extension.CallInfoUrl.Controller, new { extensionId = extension.Id })));
                }
                else
                {
                    result.Add(new Entity(extension.Id, extension.Id, extension.Status, extension.DisplayType, new ActionLink("View", extension.DetailsURL.Action, extension.DetailsURL.Controller, new { id = extension.Id }),
                        string.Empty, extension.StatusIconURL, extension.Description, extension.ClientInfo, null));
                }
            }

            // The sort runs after paging, so it only reorders the rows already on this page.
            result.Sort(Comparator.ExtensionComparator);
            return result;
        }



        protected override int GetAllCount()
        {
            // Reads RowCount from a query for up to 10000 rows with no search filter, so the total
            // ignores the user's current search.
            return this.PbxGuiService.GetExtensionInfos(0, 10000, "", "ASC", null).RowCount;
        }

        /// <summary>
        /// Returns true when there is nothing useful to list: a null result, zero rows, or a single
        /// row that is the built-in extension with Id "9999" and Type "APIExtension". A null page
        /// list with one row also returns true.
        /// </summary>
        protected override bool NeedToShowInstall()
        {
            ExtensionInfoResult result = GetExtensions();

            if (result == null)
            {
                return true;
            }

            if (result.RowCount == 0)
            {
                return true;
            }

            if (result.RowCount == 1)
            {
                if (result.PageExtensionInfos == null)
                {
                    return true;
                }

                ExtensionInfo first = result.PageExtensionInfos[0];

                //it is an api extension
                if (first.Id == "9999" && first.Type == "APIExtension")
                {
                    return true;
                }
            }

            return false;
        }

        private ExtensionInfoResult GetExtensions()
        {
            // Only the first 100 rows are requested, but RowCount still carries the service's
            // total, which is what the checks above use.
            return this.PbxGuiService.GetExtensionInfos(0, 100, "", "ASC", null);
        }
    }
}
