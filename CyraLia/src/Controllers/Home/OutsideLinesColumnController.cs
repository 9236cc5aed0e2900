/*
 * Fills the red "Outside lines" column of the home page from the PBX GUI service provided by the
 * base column controller. OnUpdateItems asks for one sorted, searched page of outside lines and
 * turns each into an Entity grid row. GetAllCount and NeedToShowInstall share the unfiltered
 * GetOutsideLines query. CreatePageModel hides the search field when the install prompt should be
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeltaBex.GUI.Extension;
using VeltaBex;
using VeltaBex.GUI;
using CyraLia.Models.Home;

using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.EntityList;
using EltaTor.Templates.Grid;

namespace CyraLia.Controllers.Home
{
    public class OutsideLinesColumnController : AbstractColumnController
    {
        protected override string Title
        {
            get { return "Outside lines"; }
        }

        protected override CategoryColor Color
        {
            get { return CategoryColor.Red; }
        }

        public override string ItemTemplate
        {
            get { return "Home/OutsideLineItem"; }
        }


        protected override CyraLia.Models.Home.HomeColumnModel CreatePageModel()
        {
            var model = new CyraLia.Models.Home.HomeColumnModel
            {
                Title = this.Title,
                ImagePath = "/Content/_images/home/telephonelines.png",
                AddLink = new ActionLink("Add", "Install", "OutsideLines"),
                DetailsLink = new ActionLink("Details", "Index", "OutsideLines"),
                InstallType = "line",
                InitialInstallText = "Please install an outside line",
                SearchTemplate = "Home/SearchField",
                Color = CategoryColor.Red,
                InstallPartial = new EltaTor.PostURL("HomeInstall", "OutsideLines")
            };

            try
            {
                // If the install check throws, the exception is swallowed and the search field
                // stays on the model.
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

            // Sort direction becomes "ASC" or "DESC" and the search criterion is passed as free
            // text with no field selector.
            var extensions = this.PbxGuiService.GetOutsideLines(filters.PageIndex, filters.ItemsPerPage, filters.OrderBy,
                filters.OrderDirection == OrderDirection.Ascending ? "ASC" : "DESC", new SearchCriteria<ExtensionInfo>(null, filters.SearchCriterium));


            rowCount = extensions.RowCount;

            foreach (ExtensionInfo extension in extensions.PageExtensionInfos)
            {
                // Outside lines use Name as the second Entity argument, an empty description, and
                // always build the call-info link from CallInfoUrl.
                result.Add(new Entity(extension.Id, extension.Name, extension.Status, extension.DisplayType, new ActionLink("View", extension.DetailsURL.Action, extension.DetailsURL.Controller, new { id = extension.Id }),
                    string.Empty, extension.StatusIconURL, "", extension.ClientInfo, new ActionLink(extension.CallInfoUrl.Header, extension.CallInfoUrl.Action, extension.CallInfoUrl.Controller, new { extensionId = extension.Id })));
            }

            return result;
        }

        protected override int GetAllCount()
        {
            // Uses RowCount from the 100-row unfiltered query, so the count reflects all lines
            // regardless of the grid's search.
            return this.GetOutsideLines().RowCount;
        }

        /// <summary>
        /// Shows the install prompt when no lines are configured. That covers a null result, zero
        /// rows, or one row that is the DefaultEmailService entry of type EmailService.
        /// </summary>
        protected override bool NeedToShowInstall()
        {
            ExtensionInfoResult result = GetOutsideLines();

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

                //it is an email service
                if (first.Id == "DefaultEmailService" && first.Type == "EmailService")
                {
                    return true;
                }
            }

            return false;
        }

        private ExtensionInfoResult GetOutsideLines()
        {
            return this.PbxGuiService.GetOutsideLines(0, 100, "", "ASC", null);
        }
    }
}
