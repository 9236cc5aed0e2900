/*
 * A named panel link. AbstractDetailsController matches its Name against a subMenu to pick the
 * start page. It loads into Content by default.
 */
namespace EltaTor.Templates.Details.Items
{
    public class DetailsPanelLinkItem : INamedItem
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public ActionLink ActionLink { get; set; }

        public string AdditionalAction { get; set; }

        public DetailsLoadTarget LoadTarget { get; set; }

        public DetailsPanelLinkItem()
        {
            LoadTarget = DetailsLoadTarget.Content;
        }
    }
}
