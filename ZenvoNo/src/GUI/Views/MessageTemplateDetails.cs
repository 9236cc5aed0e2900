namespace ZenvoNo.GUI.Views
{
    using System.Web.Mvc;

    /// <summary>
    /// The template editor of the line's message template grid (MessageTemplateGrid/GetTemplateDetails):
    /// the subject and content of the line's copy of the template and the $parameters they may hold.
    /// messagetemplate.js shows it in a dialog and posts the form to SaveTemplate.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/MessageTemplateDetails.cshtml")]
    public class MessageTemplateDetails : System.Web.Mvc.WebViewPage<global::VeltaBex.Message.MessageTemplate.MessageTemplate>
    {
        public override void Execute()
        {
            WriteLiteral("<form id=\"messageTemplateForm\">\r\n<input type=\"hidden\" name=\"TemplateId\" value=\"");
            Write(Model.TemplateId);
            WriteLiteral("\" />\r\n<input type=\"hidden\" name=\"ExtensionId\" value=\"");
            Write(Model.ExtensionId);
            WriteLiteral("\" />\r\n<h3>");
            Write(Model.TemplateName);
            WriteLiteral("</h3>\r\n<p>");
            Write(Model.TemplateDescription);
            WriteLiteral("</p>\r\n<p>Subject:<br /><input type=\"text\" name=\"TemplateSubject\" style=\"width: 100%\" value=\"");
            Write(Model.TemplateSubject);
            WriteLiteral("\" /></p>\r\n<p>Content:<br /><textarea name=\"TemplateContent\" rows=\"8\" style=\"width: 100%\">");
            Write(Model.TemplateContent);
            WriteLiteral("</textarea></p>\r\n<table class=\"grid\">\r\n<tr><th>Parameter</th><th>Example value</th><th>Description</th></tr>\r\n");
            foreach (var parameter in Model.Parameters)
            {
                WriteLiteral("<tr><td>$");
                Write(parameter.Key);
                WriteLiteral("</td><td>");
                Write(parameter.Value);
                WriteLiteral("</td><td>");
                Write(parameter.Description);
                WriteLiteral("</td></tr>\r\n");
            }
            WriteLiteral("</table>\r\n</form>\r\n");
        }
    }
}
