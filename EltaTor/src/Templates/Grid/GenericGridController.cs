/*
 * Specializes the list view controller for grids. The control model is a GridControl, the page
 * model is GridPageModelData, and the views are the Grid header, body and item templates.
 * Subclasses supply the column definitions and the abstract data hooks.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using EltaTor.Templates.Listview;

namespace EltaTor.Templates.Grid
{
    public abstract class GenericGridController<T> : AbstractListViewController<T, GridControl, GridPageModelData> where T : GridFilterProperties, new()
    {
        protected GenericGridController()
        {
        }

        protected abstract override GridDisplayProperties CreateDisplayProperties(T filters);
        protected abstract override GridPageModelData CreatePageModel(string gridId);
        protected abstract override List<IGridControlItem> OnUpdateItems(string gridId, T gridProperties, out int rowCount);
        protected abstract override void OnDeleteItems(T gridProperties, string[] ids, bool removeRules);
        protected abstract IEnumerable<IGridColumnDefinition> CreateColumnDefinitions();

        protected override LayoutParts LayoutParts
        {
            get { return new LayoutParts("Grid/Header", "Grid/Body", "Grid/ItemTemplate"); }
        }

        /// <summary>
        /// Sealed so every grid control carries columns. CreateColumnDefinitions is called again
        /// each time a control is built.
        /// </summary>
        protected sealed override GridControl CreateControlModel(string controlID, T filters, List<IGridControlItem> items, 
            int rowCount, GridDisplayProperties displayProperties)
        {
            IEnumerable<IGridColumnDefinition> columns = CreateColumnDefinitions();

            return new GridControl(controlID, filters, items, rowCount, displayProperties, columns);
        }
    }
}
