/*
 * Holds the state a list view renders: its grid id, filter and display properties, the current
 * items and row count, and the search options. The constructor replaces any null argument with a
 * default: a generated id, fresh filter and display objects, or an empty item list. As a result,
 * these members are not null right after construction.
 */
using System.Collections.Generic;
using EltaTor.Templates.Grid;
using GarmeNia.Util;
using System.Linq.Expressions;

namespace EltaTor.Templates.Listview
{
    public class ListViewControl
    {
        public string GridId { get; protected set; }

        public GridFilterProperties GridFilters { get; set; }
        public GridDisplayProperties DisplayProperties { get; set; }
        
        public bool AutoUpdate { get; set; }

        /// <summary>
        /// The row count lives on GridFilters, so PageCount and the filters always agree on it.
        /// </summary>
        public int RowCount
        {
            get { return GridFilters.RowCount; }
            protected set { GridFilters.RowCount = value; }
        }

        public List<IGridControlItem> Items { get; set; }

        public List<string> JavascriptSources { get; protected set; }

        public int PageCount
        {
            get { return GridFilters.PageCount; }
        }

        /// <summary>
        /// Matches the UpdateItems action name on AbstractListViewController.
        /// </summary>
        public static string UpdateAction = "UpdateItems";

        public object AdvancedSearchModel { get; set; }

        public bool ShowQuickSearch { get; set; }
        public bool ShowAdvancedSearch { get; set; }

        /// <summary>
        /// Every value is defaulted, including a row count of 0.
        /// </summary>
        public ListViewControl()
            : this(null, null, null, null, 0)
        {
        }

        public ListViewControl(string controlID, GridFilterProperties filters,
                                GridDisplayProperties displayProperties,
                                List<IGridControlItem> items,
                                int rowCount)
        {
            if (controlID == null)
            {
                controlID = UniqueIdGenerator.GenerateId();
            }
            if (filters == null)
            {
                filters = new GridFilterProperties();
            }
            if (displayProperties == null)
            {
                displayProperties = new GridDisplayProperties();
            }
            if (items == null)
            {
                items = new List<IGridControlItem>();
            }

            GridId = controlID;
            GridFilters = filters;
            DisplayProperties = displayProperties;
            Items = items;
            // Must follow the GridFilters assignment. It overwrites any RowCount the passed
            // filters already carried.
            RowCount = rowCount;

            AutoUpdate = true;

            JavascriptSources = new List<string>();
        }
    }
}
