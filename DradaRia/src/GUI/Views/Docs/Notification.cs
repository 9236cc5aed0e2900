namespace DradaRia.GUI.Views.Docs
{
    using System.Linq;
    using System.Web.Mvc;
    using VeltaBex.GartaTor;

    /// <summary>
    /// One notification: its parameters, and the commands that can answer it (the model's
    /// commands, those that accept GARTATOR responses).
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Docs/Notification.cshtml")]
    public class Notification : System.Web.Mvc.WebViewPage<DradaRia.GUI.Model.DocsModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "HTTP API Documentation";
            Layout = null;

            WriteLiteral(@"<style type=""text/css"">
    table.sample
    {
        border-width: 1px;
        border-spacing: 2px;
        border-style: outset;
        border-color: green;
        border-collapse: collapse;
        background-color: white;
    }

        table.sample th, table.sample td
        {
            border-width: 1px;
            padding: 3px;
            border-style: inset;
            border-color: gray;
            background-color: white;
        }
</style>

<div>
    <h1>HTTP API Reference</h1>
");
            NotificationInfo notification = Model == null ? null : Model.Notifications.FirstOrDefault();
            if (notification == null)
            {
                WriteLiteral("    <p>Notification not found</p>\r\n");
            }
            else
            {
                WriteLiteral("    <h2>");
                Write(notification.Name);
                WriteLiteral(" notification</h2>\r\n    <p>");
                Write(notification.Description);
                WriteLiteral("</p>\r\n");
                if (notification.NotificationParams == null || notification.NotificationParams.Count == 0)
                {
                    WriteLiteral("    <h4>No parameters</h4>\r\n");
                }
                else
                {
                    WriteLiteral("    <h4>Parameters:</h4>\r\n    <table class=\"sample\">\r\n        <tr>\r\n            <th>Name</th>\r\n            <th>Description</th>\r\n            <th>Example value</th>\r\n        </tr>\r\n");
                    foreach (HttpParamDescription p in notification.NotificationParams)
                    {
                        WriteLiteral("        <tr>\r\n            <td>");
                        Write(p.Name);
                        WriteLiteral("</td>\r\n            <td>");
                        Write(p.Description);
                        WriteLiteral("</td>\r\n            <td>");
                        Write(p.ExampleValue);
                        WriteLiteral("</td>\r\n        </tr>\r\n");
                    }
                    WriteLiteral("    </table>\r\n");
                }
                WriteLiteral("    <h4>Commands that can be given in the response:</h4>\r\n    <p>\r\n");
                for (int i = 0; i != Model.Commands.Count; i++)
                {
                    var command = Model.Commands[i];
                    WriteLiteral("        <a href=\"/HTTPAPIDocs/ShowCommand?name=");
                    Write(command.Name);
                    WriteLiteral("&category=");
                    Write(command.Category);
                    WriteLiteral("\">");
                    Write(command.Name);
                    WriteLiteral(i != Model.Commands.Count - 1 ? "</a>, \r\n" : "</a>\r\n");
                }
                WriteLiteral("    </p>\r\n");
            }
            WriteLiteral("</div>\r\n<br/>\r\n<a href=\"/HTTPAPIDocs/Index\">Back</a>");
        }
    }
}
