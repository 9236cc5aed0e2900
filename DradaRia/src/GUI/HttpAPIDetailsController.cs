/*
 * Builds the HTTP API details page: a title whose image follows the enabled flag, a manage panel
 * of links, example solutions and an information section. All settings come from the
 * IHttpGUIService WCF proxy created in the constructor, and CreateModel reads them again on each
 * call. Because of that, Enable and Disable can save the new flag and rebuild the panel straight
 * away. The controller also serves recorded audio files by id, using the path the service
 * resolves.
 */
namespace DradaRia.GUI
{
    using System;
    using System.IO;
    using System.Net;
    using System.Web.Mvc;
    using DradaRia.GUI.Model;
    using VeltaBex;
    using VeltaBex.Config.HTTP;
    using VeltaBex.GUI;
    using VeltaBex.GartaTor;
    using EltaTor;
    using EltaTor.ExampleSolutions;
    using EltaTor.Templates.Details;
    using EltaTor.Templates.Details.Items;
    using EltaTor.Templates.EntityDetails;

    [ControllerExport("HTTPAPIDetails")]
    internal class HttpAPIDetailsController : DetailsController
    {
        /// <summary>
        /// Used by HTTPApiMenu to build the menu route, together with IndexAction.
        /// </summary>
        public const string ControllerName = "HTTPAPIDetails";
        /// <summary>
        /// Serves as the action name for this controller's menu route and for the HttpTester and
        /// HttpNotifications links.
        /// </summary>
        public const string IndexAction = "Index";

        private IHttpGUIService httpGuiService;

        public HttpAPIDetailsController()
        {
            this.httpGuiService = this.CreateWCFService<IHttpGUIService>();
        }

        protected override string ConfigControllerName
        {
            get
            {
                return "HttpAPIConfigGenerator";
            }
        }

        protected override string MainTitle
        {
            get
            {
                return "HTTP API";
            }
        }

        protected override string InformationText
        {
            get
            {
                return "The HTTP API allows you to get information from the PBX in real time and to control calls with HTTP requests.";
            }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get
            {
                return SolutionCategory.HttpApi;
            }
        }

        protected override string BasicImage
        {
            get
            {
                return "DllResources/DradaRia/GUI/Content/http_api.png";
            }
        }

        /// <summary>
        /// Categories are appended in the order title, manage, example solutions, information. The
        /// information category is created before the examples but is added after them, so it shows
        /// last.
        /// </summary>
        protected override NewDetailsModel CreateModel()
        {
            var detailsProp = new DetailsLayoutProperties("httpapi", "HTTP API", new PostURL(IndexAction, "HttpTester"), "httpapi");
            var details = new NewDetailsModel(detailsProp);

            details.Categories.Add(this.CreateTitle());

            var manage = this.CreateManage();
            details.Categories.Add(manage);

            var information = this.CreateInformation(null);
            var examples = this.CreateExampleSolutions(null);
            details.Categories.Add(examples);
            details.Categories.Add(information);

            return details;
        }

        /// <summary>
        /// Reads the current settings on each call. The enabled state picks BasicImage, and the
        /// disabled state picks the separate disabled image.
        /// </summary>
        private DetailsCategory CreateTitle()
        {
            var model = new DetailsTitleModel { MainTitle = "HTTP API" };
            var settings = httpGuiService.GetSettings();
            if (settings.Enabled)
            {
                model.Image = this.BasicImage;
            }
            else
            {
                model.Image = "DllResources/DradaRia/GUI/Content/http_api_disable.png";
            }

            return new DetailsCategory("EntityDetails/Title", model);
        }

        /// <summary>
        /// Adds links in a fixed order: Configure, Test, Subscribers, Log, documentation, then
        /// exactly one of Disable or Enable. Which one is chosen depends on the settings read at
        /// the end of the method.
        /// </summary>
        private DetailsCategory CreateManage()
        {
            var manage = new ManageModel();
            // Goes through the override below, so a "submenu" query value can redirect Configure
            // to the notifications page.
            var configureAction = this.GetConfigureAction("DradaRia");
            var configure = new DetailsPanelLinkItem()
            {
                Name = "Configure",
                Image = "/Content/_images/EntityDetails/configure.png",
                ActionLink = new ActionLink("Configure", configureAction.Action, configureAction.Controller, configureAction.RouteValues)
            };
            manage.Items.Add(configure);

            var mntest = new DetailsPanelLinkItem() { Name = "Test", Image = "DllResources/DradaRia/GUI/Content/http_api_test.png", ActionLink = new ActionLink("Test", IndexAction, "HttpTester") };
            manage.Items.Add(mntest);

            var mnNotifications = new DetailsPanelLinkItem() { Name = "Subscribers", Image = "DllResources/DradaRia/GUI/Content/http_api_subscribers.png", ActionLink = new ActionLink("Subscribe to events", IndexAction, "HttpNotifications") };
            manage.Items.Add(mnNotifications);

            // The route values name this plugin's logger and ask for the plugin log rather than
            // the system log.
            var actionLink = new PostURL("ShowLog", "Log", new { name = Constants.GetLoggerName(), sysLog = false });
            var log = new DetailsPanelLinkItem()
            {
                Name = "Log",
                Image = "/Content/_images/EntityDetails/eventlog.png",
                ActionLink = new ActionLink("Log", actionLink.Action, actionLink.Controller, actionLink.RouteValues)
            };
            manage.Items.Add(log);

            var onlineDoc = new DetailsPanelLinkItem() { Name = "OnlineDoc", LoadTarget = DetailsLoadTarget.NewWindow, Image = "DllResources/DradaRia/GUI/Content/http_api_online_doc.png", ActionLink = new ActionLink("Documentation", "http://docs.example/httpapi") };
            manage.Items.Add(onlineDoc);

            HttpSettings settings = httpGuiService.GetSettings();
            // Only the action that changes the current state is offered. Its Parent load target
            // lets the returned partial view replace the surrounding panel.
            if (settings.Enabled)
            {
                var disable = new DetailsPanelLinkItem()
                {
                    Name = "Disable",
                    Image = "/Content/_images/EntityDetails/disable.png",
                    ActionLink = new ActionLink("Disable", "Disable"),
                    LoadTarget = DetailsLoadTarget.Parent
                };
                manage.Items.Add(disable);
            }
            else
            {
                var enable = new DetailsPanelLinkItem()
                {
                    Name = "Enable",
                    Image = "/Content/_images/EntityDetails/enable.png",
                    ActionLink = new ActionLink("Enable", "Enable"),
                    LoadTarget = DetailsLoadTarget.Parent
                };
                manage.Items.Add(enable);
            }

            return new DetailsCategory("Manage", "EntityDetails/Manage", manage);
        }

        /// <summary>
        /// With ?submenu=Notifications, Configure points to HttpNotifications/Index with name = id
        /// and isBackPage = true. A missing submenu or any other value falls back to the base
        /// configure action.
        /// </summary>
        protected override PostURL GetConfigureAction(string id)
        {
            var subMenu = Request.QueryString["submenu"];
            if (subMenu == null)
            {
                return base.GetConfigureAction(id);
            }
            switch (subMenu)
            {
                case "Notifications":
                    return new PostURL(IndexAction, "HttpNotifications", new { name = id, isBackPage = true });
                default:
                    return base.GetConfigureAction(id);
            }
        }

        private void OnPost(HttpSettings config, FormCollection formCollection)
        {
            // Custom allow and deny handling
            string[] allowedAddresses = formCollection["AllowedAddresses"].Split(
                 new string[] { "\r\n" }, StringSplitOptions.None);
            foreach (var line in allowedAddresses)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    config.Allow.Add(line);
                }
            }

            string[] deniedAddresses = formCollection["DeniedAddresses"].Split(
                 new string[] { "\r\n" }, StringSplitOptions.None);
            foreach (var line in deniedAddresses)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    config.Deny.Add(line);
                }
            }
        }

        protected override string GetLoggerName(string id)
        {
            return Constants.GetLoggerName();
        }

        public ActionResult Enable(string id)
        {
            return this.EnableDisable(true);
        }

        public ActionResult Disable(string id)
        {
            return this.EnableDisable(false);
        }

        /// <summary>
        /// Reads, changes and saves the whole settings object. It then rebuilds the full model, so
        /// the title image and the Enable/Disable link reflect the new state in the returned
        /// control panel.
        /// </summary>
        private ActionResult EnableDisable(bool isEnabled)
        {
            var currentSettings = httpGuiService.GetSettings();

            currentSettings.Enabled = isEnabled;

            httpGuiService.SaveSettings(currentSettings);

            return PartialView("EntityDetails/NewEntityDetailsControlPanel", CreateModel());
        }

        /// <summary>
        /// The service keeps only the file name part of id inside the records folder and returns
        /// null when no file exists, which becomes a 404 here.
        /// </summary>
        [AllowAnonymous]
        public ActionResult GetRecordingFile(string id)
        {
            var completeRecordPath = httpGuiService.GetRecordFilePath(id);

            if (completeRecordPath == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.NotFound);
            }

            // A Content-Disposition header that is already present is left unchanged; otherwise it
            // carries only the file name.
            if (Response.Headers["Content-Disposition"] == null)
            {
                Response.Headers["Content-Disposition"] = string.Format("filename={0}", Path.GetFileName(completeRecordPath));
            }

            // A path ending in "mp3" is served as audio/mpeg, and any other ending as audio/wav.
            return new FilePathResult(completeRecordPath, "audio/" + (completeRecordPath.EndsWith("mp3") ? "mpeg" : "wav"));
        }
    }
}
