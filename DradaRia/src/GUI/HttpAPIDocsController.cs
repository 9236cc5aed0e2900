/*
 * Serves the HTTP API documentation pages. Each action asks a WCF-created service for command and
 * notification info, wraps the results in a DocsModel, and renders a fixed Razor view. Index lists
 * everything. ShowCommand and ShowNotification show one item together with the related items of
 * the same category.
 */
using DradaRia.GUI.Model;
using VeltaBex;
using VeltaBex.GartaTor;
using EltaTor;
using System;
using System.Linq;
using System.Web.Mvc;

namespace DradaRia.GUI
{
    [ControllerExport(ControllerName)]
    class HttpAPIDocsController : BaseController
    {
        public const string ControllerName = "HTTPAPIDocs";
        private IHttpGUIService guiService;

        public HttpAPIDocsController()
        {
            // The proxy is created once per controller instance and then shared by every action.
            guiService = CreateWCFService<IHttpGUIService>();
        }

        public ActionResult Index()
        {
            DocsModel model = new DocsModel(guiService.GetCommandInfos(), guiService.GetNotificationInfos());

            return View("~/GUI/Views/Docs/Index.cshtml", model);
        }

        public ActionResult ShowCommand(string name, CommandCategory category)
        {
            CommandInfo command = guiService.GetCommandInfo(name, category);
            // Filtered to the requested category. The Command view links each of these only when
            // the command supports responses.
            var notifications = guiService.GetNotificationInfos().Where(n => n.Category == category).ToList();

            return View("~/GUI/Views/Docs/Command.cshtml", new DocsModel(new System.Collections.Generic.List<CommandInfo> { command }, notifications));
        }

        public ActionResult ShowNotification(string name, CommandCategory category)
        {
            NotificationInfo notification = guiService.GetNotificationInfo(name, category);
            // Only commands that accept GARTATOR responses are listed, because only those can answer a
            // notification.
            var commands = guiService.GetCommandInfos().Where(c => c.Category == category && c.ResponseSupported).ToList();

            // The single notification is wrapped in a list so that one DocsModel shape serves all
            // three views.
            return View("~/GUI/Views/Docs/Notification.cshtml", new DocsModel(commands, new System.Collections.Generic.List<NotificationInfo> { notification }));
        }
    }
}
