using System.Collections.Generic;

namespace EltaTor.Templates.Details.Items
{
    /// <summary>
    /// Category model of the manage panel: its links, matched by name when a sub menu is asked for.
    /// </summary>
    public class ManageModel : IDetailsCategoryModel
    {
        public List<DetailsPanelLinkItem> Items { get; private set; }

        public ManageModel()
        {
            Items = new List<DetailsPanelLinkItem>();
        }
    }
}
