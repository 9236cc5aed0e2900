/*
 * MVC controller behind the VoIP provider detail pages. It reuses the shared extension details
 * pages, adds breadcrumb trails to the create and details actions, and appends a Server item to
 * the activity model. The server name comes from the GUI service, which reads the user agent
 * reported when the provider's SIP client extension registered.
 */
using VoIPProviderPlugin.Config;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using System.ComponentModel.Composition;
using System.Web.Mvc;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details.Items;

namespace VoIPProviderPlugin.GUI
{
    [Export(typeof(IBreadCrumbsController))]
    [ControllerExport(ControllerName)]
    class VoIPProviderDetailsController : ExtensionDetailsController<VoIPProviderConfig, IVoIPProvidersGUIService>, IBreadCrumbsController
    {
        public const string ControllerName = "VoIPProviderDetails";
        public const string BreadCrumbsName = "VoIP provider";

        protected override string ConfigControllerName
        {
            get
            {
                return "VoIPProviderConfigGenerator";
            }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.VoipProvider; }
        }

        /// <summary>
        /// Overridden only to attach breadcrumbs; the base class builds the page.
        /// </summary>
        [BreadCrumbs("Install new outside line", BreadCrumbsName+": Install new", ParentOfParent = "Outside lines")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("Outside lines", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        protected override ActivityModel CreateActivityModel(string id)
        {
            // The base model is built first, so the Server item comes after the base items.
            var result = base.CreateActivityModel(id);
            result.Items.Add(CreateServerItem(id));
            return result;
        }

        private ActivityItem CreateServerItem(string id)
        {
	    // Stays "Unknown" when no SIP client extension exists for this ID (info is null) or the
	    // registrar reported no user agent name.
	    string serverName = "Unknown";
            var providerInfo = GuiService.GetVoIPProviderInfo(id);
            if (providerInfo != null && !string.IsNullOrEmpty(providerInfo.ServerName))
            {
                serverName = providerInfo.ServerName;
            }

            return new ActivityItem("Server")
                       {
                           Name = "Server",
                           Text = serverName
                       };
        }
    }
}
