namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
    using System.Web.Mvc.Html;
    using EltaTor;
    using VeltaBex.GUI.Dialplan;

    /// <summary>
    /// The rule editor page (DialplanController.AddRule / EditRule): the editor table in a form that its script posts to SaveRule.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<RuleEditorModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "Dial plan rule";
            Layout = ViewConfig.Layout;
            WriteLiteral("<script src=\"/DllResources/ZenvoNo/GUI/Scripts/dialplanTable.js\" type=\"text/javascript\"></script>\r\n");
            WriteLiteral("<form id=\"ruleEditorForm\" method=\"post\" action=\"/Dialplan/SaveRule\" onsubmit=\"DialplanFormHelper.submit(false); return false;\">\r\n");
            Write(Html.Partial(DialplanViewConfig.BaseDir + "RuleEditor/Table.cshtml", Model));
            WriteLiteral("\r\n<input type=\"submit\" value=\"OK\" /> <a href=\"/Dialplan/Index\">Cancel</a>\r\n</form>\r\n");
        }
    }
}
