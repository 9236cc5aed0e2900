/*
 * Data contract for one page of items plus a RowCount that is set separately and not taken from
 * Items.Count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VeltaBex
{
    [DataContract]
    public class PageResult<T>
    {
        [DataMember]
        public int RowCount;

        [DataMember]
        public List<T> Items;

        public PageResult()
        {
        }

        public PageResult(int rowCount, List<T> items)
        {
            RowCount = rowCount;
            Items = items;
        }
    }
}
