namespace ZenvoNo.GUI.Views.DialPlan
{
    using System.Web.Mvc.Html;
    using EltaTor;
    using VeltaBex.GUI.Dialplan;

    /// <summary>
    /// The dial plan page (DialplanController.Index): the header with the filter and buttons, then the rule table,
    /// which the filter reloads (DialplanTable.filterList).
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<DialplanModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "Dial plan";
            Layout = ViewConfig.Layout;
            Write(Html.Partial(DialplanViewConfig.BaseDir + "Header.cshtml", Model));
            WriteLiteral("<div id=\"dialPlanList\">");
            Write(Html.Partial(DialplanViewConfig.BaseDir + "Table.cshtml", Model));
            WriteLiteral("</div>");
        }
    }
}
