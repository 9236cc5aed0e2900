/*
 * Fixes the filter type to plain GridFilterProperties. It re-declares the five hooks as abstract,
 * so a concrete subclass must implement all of them.
 */
using System.Collections.Generic;
using EltaTor.Templates.Grid.Data;

namespace EltaTor.Templates.Grid
{
    public abstract class GridController : GenericGridController<GridFilterProperties>
    {
        protected abstract override GridPageModelData CreatePageModel(string gridId);

        protected abstract override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions();

        protected abstract override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters);

        protected abstract override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount);

        protected abstract override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules);
    }
}
