/*
 * Holds a grid's paging, sorting and search state, serialized through data contracts. From
 * RowCount, ItemsPerPage and PageIndex it derives page numbers and the visible row range. Page
 * indexes are zero-based.
 */
using System.Collections.Generic;
using GarmeNia.Util;
using EltaTor.Templates.Grid.Data;

namespace EltaTor.Templates.Grid
{
    [System.Runtime.Serialization.DataContract]
    public class GridFilterProperties
    {
        /// <summary>
        /// These defaults apply on direct construction; DataContractSerializer does not run
        /// constructors when it deserializes.
        /// </summary>
        public GridFilterProperties()
        {
            ItemsPerPage = 100;
            PageIndex = FirstPageIndex;
            OrderBy = string.Empty;
            OrderDirection = OrderDirection.Ascending;
            SearchCriterium = string.Empty;
            SearchMode = SearchMode.None;
            RowsPerPageSelection = new List<int> { -1, 10, 25, 50, 100, 250, 500 };
            AutoItemsPerPage = true;
        }

        
        private int itemsPerPage;

        [System.Runtime.Serialization.DataMember] 
        public int ItemsPerPage
        {
            get { return itemsPerPage; }
            // Zero and negative sizes, such as the -1 listed in RowsPerPageSelection, are stored
            // as 1, so PageCount never divides by zero.
            set { itemsPerPage = value <= 0 ? 1 : value; }
        }

        [System.Runtime.Serialization.DataMember]
        public bool AutoItemsPerPage { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int PageIndex { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string OrderBy { get; set; }

        [System.Runtime.Serialization.DataMember]
        public OrderDirection OrderDirection { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public SearchMode SearchMode { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string SearchCriterium { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string StoreGeneralSearch { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int RowCount { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public List<int> RowsPerPageSelection { get; set; }

        /// <summary>
        /// Empty here; subclasses may override it.
        /// </summary>
        public virtual void ResetInheritedProperties()
        {
        }

        public int FirstPageIndex
        {
            get { return 0; }
        }

        public int LastPageIndex
        {
            get
            {
                return PageCount - 1;
            }
        }

        public int PageCount
        {
            get
            {
                // Rounds up: 250 rows at 100 per page gives (250 + 99) / 100 = 3 pages, and 0 rows
                // gives 0 pages and a LastPageIndex of -1.
                return (RowCount + ItemsPerPage - 1) / ItemsPerPage;
            }
        }

        public int PreviousPageIndex
        {
            get { return MathHelper.Clamp(PageIndex - 1, 0, PageCount); }
        }

        public int NextPageIndex
        {
            get { return MathHelper.Clamp(PageIndex + 1, 0, PageCount); }
        }

        public int MinViewIndex
        {
            get
            {
                // With no rows the range reads 0 to 0 rather than 1 to 0.
                if (RowCount == 0)
                {
                    return 0;
                }
                return (PageIndex * ItemsPerPage) + 1;
            }
        }

        public int MaxViewIndex
        {
            get
            {
                if (RowCount == 0)
                {
                    return 0;
                }

                // The last page is cut to RowCount: PageIndex 2 at 100 per page over 250 rows
                // shows rows 201 to 250.
                int maxViewIndex = ((PageIndex + 1) * ItemsPerPage);
                if (maxViewIndex > RowCount)
                {
                    return RowCount;
                }

                return maxViewIndex;
            }
        }
    }
}
