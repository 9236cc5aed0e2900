using EltaTor;
using EltaTor.Templates.CategoryList;
using VeltaBex.GUI.Dialplan;

namespace CyraLia.Models.Home
{
    /// <summary>
    /// Page model of a home-page column (extensions, outside lines, dial plan).
    /// </summary>
    public class HomeColumnModel
    {
        public string Title { get; set; }
        public string ImagePath { get; set; }
        public ActionLink AddLink { get; set; }
        public ActionLink DetailsLink { get; set; }
        public string InstallType { get; set; }
        public string InitialInstallText { get; set; }
        public string SearchTemplate { get; set; }
        public CategoryColor Color { get; set; }
        public PostURL InstallPartial { get; set; }
        public RuleFilterType RuleFilterModel { get; set; }
        public string ListViewID { get; set; }
        public int RecordCount { get; set; }
    }
}
