/*
 * Base for the home page column list views. Each subclass supplies the title, colour, item
 * template, page model, total count and item source, and this class wires them into the list
 * view's layout, display properties and page model. ShowColumn chooses between an install view,
 * when the column has no items, and the normal list view.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using VeltaBex.GUI;
using CyraLia.Models.Home;
using EltaTor;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Listview;
using EltaTor.Templates.CategoryList;

namespace CyraLia.Controllers.Home
{
    public abstract class AbstractColumnController : ListViewController<HomeColumnModel>
    {
        #region Properties

        protected abstract string Title { get; }
        protected abstract CategoryColor Color { get; }
        public abstract string ItemTemplate { get; }

        #region IListViewController

        /// <summary>
        /// The header and body views are the same for every column; only the item template varies
        /// by subclass.
        /// </summary>
        protected override LayoutParts LayoutParts
        {
            get
            {
                return new LayoutParts("Home/ColumnListViewHeader", "Home/ColumnBody", ItemTemplate);
            }
        }
        #endregion

        protected IPBXGUIService PbxGuiService { get; private set; }

        #endregion

        #region Constructors

        protected AbstractColumnController()
        {
            PbxGuiService = CreateWCFService<IPBXGUIService>();
        }

        #endregion

        protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            return new GridDisplayProperties { GridColor = Color, HeaderText = Title };
        }

        protected abstract HomeColumnModel CreatePageModel();

        /// <summary>
        /// Sealed, so every column's page model gets the grid id and a record count from
        /// GetAllCount after the subclass builds it.
        /// </summary>
        protected sealed override HomeColumnModel CreatePageModel(string gridId)
        {
            var pageModel = CreatePageModel();
            pageModel.ListViewID = gridId;
            var rowCount = GetAllCount();
            pageModel.RecordCount = rowCount;
            return pageModel;
        }

        protected abstract int GetAllCount();

        protected abstract override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties filters,out  int rowCount);

        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
        }

        #region ActionResult

        public ActionResult ShowColumn()
        {
            var needToShowInstall = NeedToShowInstall();
            if (needToShowInstall)
            {
                // No grid exists yet, so an empty grid id is used. GetAllCount runs twice on this
                // path, once in NeedToShowInstall and once inside CreatePageModel.
                var pageModel = CreatePageModel("");
                
                return View("Home/InstallColumn", pageModel);
            }
            // The null is cast so the call binds to the Index overload that takes
            // GridFilterProperties.
            return Index((GridFilterProperties)null);
        }

        #endregion

        /// <summary>
        /// Subclasses may override this; by default a count of zero selects the install view.
        /// </summary>
        protected virtual bool NeedToShowInstall()
        {
            int countItems = GetAllCount();
            if (countItems == 0)
            {
                return true;
            }
            return false;
        }
    }
}
