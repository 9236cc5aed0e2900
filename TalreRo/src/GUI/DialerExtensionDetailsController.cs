/*
 * Web GUI controller for a dialer extension's details pages, exported both as a controller and as
 * a breadcrumbs provider. It relies on the base details controller and adds a Jobs entry to the
 * activity and manage views, with job text fetched from the dialer GUI service over WCF. It names
 * the config generator controller as its config controller.
 */
using TalreRo.Config;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using System.ComponentModel.Composition;
using System.Web.Mvc;

namespace TalreRo.GUI
{
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    class DialerExtensionDetailsController : ExtensionDetailsController<DialerConfig,IDialerGUIService>, IBreadCrumbsController
    {
        private IDialerGUIService _dialerGUIService;

        /// <summary>
        /// A new WCF client for the dialer GUI service is created with each controller instance.
        /// </summary>
        public DialerExtensionDetailsController()
        {
            if (_dialerGUIService == null)
            {
                _dialerGUIService = CreateWCFService<IDialerGUIService>();
            }
        }

        #region Controller constants

        public const string ControllerName = "DialerExtensionDetails";
        public const string BreadCrumbsName = "Dialer extension";

        #endregion

        #region Overrides of ExtensionDetailsController<DialerConfig,IDialerGUIService>

        protected override string ConfigControllerName
        {
            get { return DialerExtensionConfigGeneratorController.ControllerName; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.DialerExtension; }
        }

        #endregion

        /// <summary>
        /// CreateNew and DetailsIndex are overridden only to attach their breadcrumb entries.
        /// </summary>
        [BreadCrumbs("Install new extension", BreadCrumbsName + ": Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        protected override ActivityModel CreateActivityModel(string id)
        {
            var model = base.CreateActivityModel(id);

            // Null job information leaves the activity model as the base built it; otherwise a
            // Jobs item goes in second place, which needs the base list to hold at least one item.
            string jobsInformation = _dialerGUIService.GetJobsInformation(id);
            if (jobsInformation == null)
                return model;

            ActivityItem jobActivityItem = new ActivityItem("Jobs")
            {
                Text = jobsInformation
            };
            model.Items.Insert(1, jobActivityItem);


            return model;
        }

        protected override ManageModel CreateManageModel(string id)
        {
            var model = base.CreateManageModel(id);
            // A null manage model is passed through; otherwise a Jobs link to the JobIndex action
            // of the JobGrid controller, carrying the extension id, is inserted second.
            if (model == null)
                return null;

            var jobsPanelItem = new DetailsPanelLinkItem()
            {
                Name = "Jobs",
                Image = "/DllResources/ZenvoNo/GUI/Content/sip_details_icon.png",

                ActionLink = new ActionLink("Jobs", "JobIndex", "JobGrid", new { id } )
            };
            model.Items.Insert(1, jobsPanelItem);

            return model;
        }
    }
}
