/*
 * A named activity entry with a label, icon, text and action link. It loads into the content
 * target unless LoadTarget is changed.
 */
namespace EltaTor.Templates.Details.Items
{
    public class ActivityItem : INamedItem
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string IconPath { get; set; }
        public string Text { get; set; }
        public ActionLink ActionLink { get; set; }

        public DetailsLoadTarget LoadTarget { get; set; }

        public ActivityItem(string label)
        {
            Label = label;

            LoadTarget = DetailsLoadTarget.Content;
        }
    }
}
