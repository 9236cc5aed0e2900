/*
 * Builds the details page of one webphone extension on top of the shared extension details
 * controller. Fixed overrides give its title, help text, image, example category and the config
 * controller to link to. The activity panel gains two items read from the stored config by id: the
 * client's last IP with its connection state, and the login username. The manage panel gains links
 * to the HTML generator and the test page at indexes 1 and 2.
 */
using System.Web.Mvc;
using System.ComponentModel.Composition;

using EltaTor;
using VeltaBex.GUI.Extension;
using VeltaBex.Config.WebphoneExtension;
using VeltaBex.GUI.Abstract;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace VelneZa.GUI.ConfigForms.Extension
{
    [Export(typeof(IBreadCrumbsController))]
    [ControllerExport(Name)]
    class WebphoneExtensionDetailsController : ExtensionDetailsController<WebphoneExtensionConfig, IExtensionGUIService<WebphoneExtensionConfig>>, IBreadCrumbsController
    {
        public const string Name = "WebphoneExtension";
        public const string BreadCrumbsName = "Webphone extension";

        protected override string ConfigControllerName
        {
            get { return WebphoneExtensionConfigController.Name; }
        }

        protected override string MainTitle
        {
            get { return "Webphone Extension"; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.WebphoneExtension; }
        }

        protected override string InformationText
        {
            get { return "Create a HTML5/Javascript webphone extension. It allows you to make phone calls directly from a webbrowser. The HTML user interface and the functionality can be customized according to your needs."; }
        }

        protected override string BasicImage
        {
            get { return "DllResources/VelneZa/GUI/Content/chat_console_plain.png"; }
        }

        /// <summary>
        /// Overridden only to attach breadcrumbs, showing the install page under Extensions with
        /// its own title; the work stays in the base class.
        /// </summary>
        [BreadCrumbs("Install new extension", "Webphone extension: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        /// <summary>
        /// Same for the details page, which appears under Extensions as "Webphone extension".
        /// </summary>
        [BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        /// <summary>
        /// Keeps the inherited activity items and appends the client item and then the login item,
        /// in that order.
        /// </summary>
        protected override ActivityModel CreateActivityModel(string id)
        {
            var model = base.CreateActivityModel(id);
            model.Items.Add(CreateClientItem(id));
            model.Items.Add(CreateLoginDetailsItem(id));
            return model;
        }

        /// <summary>
        /// If a config exists, the text starts with its last known IP address. "No client is
        /// connected" is added unless the status is Enabled, so an offline extension still shows its
        /// last address. A missing config on an online extension gives empty text.
        /// </summary>
        private ActivityItem CreateClientItem(string id)
        {
            var guiStatus = PbxGuiService.GetStatus(id);
            var item = new ActivityItem("Client")
            {
                Name = "Client"
            };
            
            var config = GuiService.Get(id);
            item.Text = "";
            if (config != null)
            {
                item.Text += string.Format("{0}<br>", config.LastIPAddress);
            }
            if (guiStatus.StatusType != ExtensionGUIStatusType.Enabled)
            {
                item.Text += "No client is connected";
            }
            return item;
        }

        /// <summary>
        /// Shows the extension's ID as the webphone username; when no config is found for the id,
        /// the item is returned with empty text.
        /// </summary>
        private ActivityItem CreateLoginDetailsItem(string id)
        {
            var item = new ActivityItem("Login details")
            {
                Name = "LoginDetails"
            };
            var config = GuiService.Get(id);
            item.Text = "";
            if (config != null)
            {
                item.Text += string.Format("Webphone username: {0}<br>", config.ID);
            }
            return item;
        }

        /// <summary>
        /// Because the generator link goes in first at index 1 and the test link then at index 2,
        /// the panel reads: first inherited item, Generate HTML, Test webphone, then the remaining
        /// inherited items.
        /// </summary>
        protected override ManageModel CreateManageModel(string id)
        {
            var svcmodel = base.CreateManageModel(id);
            var testWebphoneLink = new ActionLink("Test webphone", "TestWebphone", WebphoneController.Name, new { id = id });
            var generateHtmlLink = new ActionLink("Generate HTML", "Index", WebphoneExtensionGenerateHtmlController.Name, new { id = id });
            // The inline styles make the test link bold green and the generator link bold blue.
            testWebphoneLink.HtmlAttributes.Add("style", "font-weight:bold;color:green;");
            generateHtmlLink.HtmlAttributes.Add("style", "font-weight:bold;color:blue;");
            // Named GenerateHtml and carries generateHtmlLink, which targets the HTML generator.
            svcmodel.Items.Insert(1, new DetailsPanelLinkItem()
            {
                Name = "GenerateHtml",
                ActionLink = generateHtmlLink,
                Image = "~/DllResources/VelneZa/GUI/Content/generate_html.png"
            });
            // Named TestWebphone and carries testWebphoneLink, which targets the TestWebphone action.
            svcmodel.Items.Insert(2, new DetailsPanelLinkItem()
            {
                Name = "TestWebphone",
                ActionLink = testWebphoneLink,
                Image = "~/DllResources/VelneZa/GUI/Content/webphone_test.png"
            });
            return svcmodel;
        }
    }
}
