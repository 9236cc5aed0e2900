using System.Collections.Generic;

namespace EltaTor.Templates.Details.Items
{
    /// <summary>
    /// Category model of the activity panel: its entries in display order.
    /// </summary>
    public class ActivityModel : IDetailsCategoryModel
    {
        public List<ActivityItem> Items { get; private set; }

        public ActivityModel()
        {
            Items = new List<ActivityItem>();
        }
    }
}
