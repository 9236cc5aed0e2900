namespace VelneZa.GUI.Views
{
    using VelneZa.GUI.Models;

    /// <summary>
    /// Asks a website visitor for the webphone's input fields before the call;
    /// QuestionResult keeps the answers in a cookie and opens the client.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Question.cshtml")]
    public class Question : System.Web.Mvc.WebViewPage<QuestionModel>
    {
        public override void Execute()
        {
            Layout = null;
            WriteLiteral("<!DOCTYPE html>\r\n<html><body>\r\n<form method=\"post\" action=\""); Write(Url.Action("QuestionResult"));
            WriteLiteral("\">\r\n<input type=\"hidden\" name=\"id\" value=\""); Write(Model.WebphoneId);
            WriteLiteral("\" />\r\n<input type=\"hidden\" name=\"refererUrl\" value=\""); Write(Model.RefererUrl); WriteLiteral("\" />\r\n");
            foreach (var field in Model.InputFields)
            {
                WriteLiteral("<p>"); Write(field); WriteLiteral(" <input name=\""); Write(field); WriteLiteral("\" /></p>\r\n");
            }
            WriteLiteral("<input type=\"submit\" value=\"OK\" />\r\n</form>\r\n</body></html>\r\n");
        }
    }
}
