/*
 * Drives a paged list view. Each request takes filter properties, may reset to the first page, and
 * applies a page size stored in a cookie. The subclass then returns the current page of items and
 * the row count and wraps them in a control model CM. A page model PM is built from the control's
 * grid id and combined with both and the LayoutParts into a ListViewModel. Index renders
 * ListView/Index, UpdateItems renders the layout's update view, and the delete actions pass the
 * checked ids to the subclass.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using EltaTor.Templates.Grid;
using GarmeNia.Util;

namespace EltaTor.Templates.Listview
{
    public abstract class AbstractListViewController<T, CM, PM> : BaseController 
                                                        where T : GridFilterProperties, new()
                                                        where CM : ListViewControl
    {
        protected AbstractListViewController()
        {
        }

        protected abstract LayoutParts LayoutParts { get; }

        protected abstract CM CreateControlModel(string controlID, T filters, List<IGridControlItem> items,
                                                 int rowCount,
                                                 GridDisplayProperties displayProperties);

        protected abstract GridDisplayProperties CreateDisplayProperties(T filters);

        protected abstract PM CreatePageModel(string gridId);

        protected abstract List<IGridControlItem> OnUpdateItems(string gridId, T gridProperties, out int rowCount);

        protected abstract void OnDeleteItems(T gridProperties, string[] ids, bool removeRules);


        #region *** Layout and page controlling behaviour ***

        public virtual ActionResult Index(T filters = null)
        {
            ListViewModel model = CreatePageModel(filters);

            return View("ListView/Index", model);
        }

        /// <summary>
        /// Renders an already built control and only builds the page model for its grid id.
        /// </summary>
        protected ActionResult Index(ListViewControl listView)
        {
            PM pageModel = CreatePageModel(listView.GridId);
            ListViewModel viewModel = new ListViewModel(listView, LayoutParts, pageModel);
            return View("ListView/Index", viewModel);
        }

        /// <summary>
        /// The control model comes first because the page model is keyed by the id it ends up with,
        /// which may be generated.
        /// </summary>
        protected ListViewModel CreatePageModel(T filters, string postAction = null, string gridId = null)
        {
            CM controlModel = CreateControlModel(filters, postAction, gridId);
            PM pageModel = CreatePageModel(controlModel.GridId);
            return new ListViewModel(controlModel, LayoutParts, pageModel);
        }

        private CM CreateControlModel(T filters, string postAction, string gridId)
        {
            // do we need to reset the current page?
            if (postAction == "itemsPerPageChange" || postAction == "search")
            {
                // A new page size or search can leave the old PageIndex past the new last page, so
                // these two actions return to page 0 before items are fetched.
                filters.PageIndex = filters.FirstPageIndex;
            }

            return CreateControlModel(filters, gridId);
        }

        protected virtual CM CreateControlModel(T filters, string controlID = null)
        {
            if (filters == null)
            {
                filters = new T(); 
            }

            if (controlID == null)
            {
                controlID = UniqueIdGenerator.GenerateId();
            }

            GridDisplayProperties displayProperties = CreateDisplayProperties(filters);

            // The cookie is named after the header text with spaces turned into underscores, so
            // "All Users" reads cookie "All_Users". A value of "Auto" or a non-integer leaves
            // ItemsPerPage unchanged, and "0" becomes 1 through the setter.
            HttpCookie itemsPerPageCookie = Request.Cookies[displayProperties.HeaderText.Replace(" ", "_")];
            int cookieValue;
            if (itemsPerPageCookie != null &&  itemsPerPageCookie.Value != "Auto" && Int32.TryParse(itemsPerPageCookie.Value, out cookieValue))
            {
                filters.ItemsPerPage = cookieValue;
            }

            int rowCount;
            
            // Runs after the cookie override, so the subclass fetches with the final page size and
            // page index; it reports the total row count separately.
            List<IGridControlItem> items = OnUpdateItems(controlID, filters, out rowCount);

            CM controlModel = CreateControlModel(controlID, filters, items, rowCount,
                                                   displayProperties);
            return controlModel;
        }

        #endregion *** Layout and page controlling behaviour ***

        #region *** Ajax actions ***

        public virtual ActionResult UpdateItems(T filters, string postAction, string gridId = null)
        {
            ListViewModel model = CreatePageModel(filters, postAction, gridId);
            return View(LayoutParts.UpdateView, model);
        }

        [HttpPost]
        public void DeleteItems(T filters, string gridId, string[] sel_chkb)
        {
            // With no checked ids nothing is deleted. The two delete actions differ only in the
            // removeRules flag they pass on.
            if (sel_chkb != null)
            {
                OnDeleteItems(filters, sel_chkb, false);
            }
        }

        [HttpPost]
        public void DeleteItemsWithRules(T filters, string gridId, string[] sel_chkb)
        {
            if (sel_chkb != null)
            {
                OnDeleteItems(filters, sel_chkb, true);
            }
        }
        #endregion *** Ajax actions ***
    }
}
