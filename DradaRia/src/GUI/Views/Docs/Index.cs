namespace DradaRia.GUI.Views.Docs
{
    using System.Linq;
    using System.Web.Mvc;
    using VeltaBex.GartaTor;

    /// <summary>
    /// The HTTP API reference: every command and notification, by category, each linking to its
    /// own page (Command.cshtml, Notification.cshtml).
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Docs/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<DradaRia.GUI.Model.DocsModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "HTTP API Documentation";
            Layout = null;

            WriteLiteral("<div>\r\n    <h1>HTTP API Reference</h1>\r\n");
            var categories = Model.Commands.Select(c => c.Category).Union(Model.Notifications.Select(n => n.Category)).OrderBy(c => c);
            foreach (CommandCategory category in categories)
            {
                WriteLiteral("    <h2>");
                Write(category);
                WriteLiteral("</h2>\r\n");
                var commands = Model.Commands.Where(c => c.Category == category).ToList();
                if (commands.Count != 0)
                {
                    WriteLiteral("    <h4>Commands:</h4>\r\n    <ul>\r\n");
                    foreach (CommandInfo command in commands)
                    {
                        WriteLiteral("        <li><a href=\"/HTTPAPIDocs/ShowCommand?name=");
                        Write(command.Name);
                        WriteLiteral("&category=");
                        Write(command.Category);
                        WriteLiteral("\">");
                        Write(command.Name);
                        WriteLiteral("</a>: ");
                        Write(command.Description);
                        WriteLiteral("</li>\r\n");
                    }
                    WriteLiteral("    </ul>\r\n");
                }
                var notifications = Model.Notifications.Where(n => n.Category == category).ToList();
                if (notifications.Count != 0)
                {
                    WriteLiteral("    <h4>Notifications:</h4>\r\n    <ul>\r\n");
                    foreach (NotificationInfo notification in notifications)
                    {
                        WriteLiteral("        <li><a href=\"/HTTPAPIDocs/ShowNotification?name=");
                        Write(notification.Name);
                        WriteLiteral("&category=");
                        Write(notification.Category);
                        WriteLiteral("\">");
                        Write(notification.Name);
                        WriteLiteral("</a>: ");
                        Write(notification.Description);
                        WriteLiteral("</li>\r\n");
                    }
                    WriteLiteral("    </ul>\r\n");
                }
            }
            WriteLiteral("</div>");
        }
    }
}
