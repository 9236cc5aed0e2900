/*
 * Builds the SDK details page (title, manage links, example solutions and information text) and
 * handles enabling and disabling the SDK. CreateModel assembles the page; it overrides
 * DetailsController and is also called by EnableDisable, so the panel is rebuilt from current
 * settings after each toggle. Settings come through a WCF service proxy that is created once per
 * controller instance.
 */
using System;
using System.Web.Mvc;
using OPSSDKPlugin.Config.SDK;
using VeltaBex.GUI;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;

namespace OPSSDKPlugin.GUI.SDK
{
    [ControllerExport("SdkDetails")]
    class SdkDetailsController : DetailsController
    {
        /// <summary>
        /// Matches the ControllerExport name. SdkMenu builds its URL from this value and
        /// IndexAction.
        /// </summary>
        public const string ControllerName = "SdkDetails";
        public const string IndexAction = "Index";

        private ISdkGuiService sdkGuiService;

        public SdkDetailsController()
        {
            sdkGuiService = CreateWCFService<ISdkGuiService>();
        }

        protected override string ConfigControllerName
        {
            get { return SdkConfigGeneratorController.Name; }
        }

        protected override string MainTitle
        {
            get { return ".NET API"; }
        }

        protected override string InformationText
        {
            get { return Constants.Information; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.API; }
        }

        protected override string BasicImage
        {
            get { return Constants.CategoryIcon; }
        }

        /// <summary>
        /// Shows the base category icon when the SDK is enabled and the disabled icon otherwise.
        /// Each call fetches settings from the service.
        /// </summary>
        private DetailsCategory CreateTitle()
        {
            var entityDetails = new DetailsTitleModel();
            entityDetails.MainTitle = ".NET API";
            SdkConfig config = sdkGuiService.GetSettings();
            if (config.Enabled)
            {
                entityDetails.Image = BasicImage;
            }
            else
            {
                entityDetails.Image = Constants.HomeDisabledIcon;
            }
            return new DetailsCategory("EntityDetails/Title", entityDetails);
        }

        /// <summary>
        /// Categories are added in this order: title, manage, example solutions, information. The
        /// title and manage builders each fetch settings, so building one model costs two
        /// GetSettings calls.
        /// </summary>
        protected override NewDetailsModel CreateModel()
        {
            var properties = new DetailsLayoutProperties("sdk", ".NET API", GetConfigureAction(null), "sdk");
            var result = new NewDetailsModel(properties);

            result.Categories.Add(CreateTitle());
            DetailsCategory manage = CreateManage();
            result.Categories.Add(manage);

            DetailsCategory exampleSolutions = CreateExampleSolutions(null);
            result.Categories.Add(exampleSolutions);

            DetailsCategory information = CreateInformation(null);
            result.Categories.Add(information);

            return result;
        }

        /// <summary>
        /// Builds the manage links in a fixed order: configure, active clients, on-line
        /// documentation in a new window, log, then one of Disable or Enable chosen from the
        /// current Enabled setting.
        /// </summary>
        private DetailsCategory CreateManage()
        {
            var manageModel = new ManageModel();
            var model = new DetailsPanelLinkItem
            {
                Image = "/Content/_images/EntityDetails/configure.png",
                ActionLink = new ActionLink("Configure", IndexAction, ConfigControllerName)
            };
            manageModel.Items.Add(model);

            var activeClients = new DetailsPanelLinkItem
                                    {
                Image = Constants.ClientsIcon,
                ActionLink = new ActionLink("Active clients", IndexAction, ClientsGridController.Name)
            };
            manageModel.Items.Add(activeClients);

            var online = new DetailsPanelLinkItem
            {
                LoadTarget = DetailsLoadTarget.NewWindow,
                Image = Constants.DocIcon,
                ActionLink = new ActionLink("On-line documentation", "http://www.larkfield.example")
            };
            manageModel.Items.Add(online);

            // The log link passes LogHelper's LoggerPrefix as both the prefix and the logger name,
            // through GetLoggerName, with showAll false.
            var viewLog = new DetailsPanelLinkItem
                              {
                Image = "/Content/_images/EntityDetails/eventlog.png",
                ActionLink = new ActionLink("Log", "ShowLog", "Log", new
                                                                                {
                    loggerPrefix = Log.LogHelper.LoggerPrefix,
                    loggerName = GetLoggerName(null),
                    showAll = false
                })
            };
            manageModel.Items.Add(viewLog);

            SdkConfig config = sdkGuiService.GetSettings();
            // An enabled SDK offers Disable and a disabled one offers Enable. Both use the Control
            // load target, which fits the partial view that EnableDisable returns.
            if (config.Enabled)
            {
                var disable = new DetailsPanelLinkItem
                {
                    Image = "/Content/_images/EntityDetails/disable.png",
                    ActionLink = new ActionLink("Disable", "Disable"),
                    LoadTarget = DetailsLoadTarget.Control
                };
                manageModel.Items.Add(disable);
            }
            else
            {
                var enable = new DetailsPanelLinkItem
                {
                    Image = "/Content/_images/EntityDetails/enable.png",
                    ActionLink = new ActionLink("Enable", "Enable"),
                    LoadTarget = DetailsLoadTarget.Control
                };
                manageModel.Items.Add(enable);
            }

            return new DetailsCategory("Manage", "EntityDetails/Manage", manageModel);
        }
        /// <summary>
        /// Returns LoggerPrefix for any id, so every log link points at the same logger.
        /// </summary>
        protected override string GetLoggerName(string id)
        {
            return Log.LogHelper.LoggerPrefix;
        }
        protected override PostURL GetStartPage(string id)
        {
            return new PostURL("Test", ControllerName);
        }

        public ActionResult Enable(string id)
        {
            return EnableDisable(true);
        }

        public ActionResult Disable(string id)
        {
            return EnableDisable(false);
        }

        /// <summary>
        /// The setting is changed before CreateModel runs, so the returned panel's title icon and
        /// Enable or Disable link reflect the new state.
        /// </summary>
        private ActionResult EnableDisable(bool isEnabled)
        {
            sdkGuiService.EnableDisableSDK(isEnabled);
            return PartialView("EntityDetails/NewEntityDetailsControlPanel", CreateModel());
        }
    }
}
