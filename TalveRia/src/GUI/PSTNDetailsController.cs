/*
 * Details page controller for PSTN devices. It points editing at PSTNConfigGenerator, uses the
 * PstnProvider example category and sets breadcrumbs on the create and details actions. It adds a
 * "Client" activity item that describes the SIP client currently connected for the device.
 */
using System.ComponentModel.Composition;

using VeltaBex;
using VeltaBex.Config.SIPTrunk;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.Abstract;

using EltaTor.Templates.Details.Items;
using EltaTor;
using System.Web.Mvc;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace TalveRia.GUI
{
    [Export(typeof(IBreadCrumbsController))]
    [ControllerExport(ControllerName)]
    class PSTNDetailsController : ExtensionDetailsController<PSTNConfig, ISIPTrunkingGUIService>, IBreadCrumbsController
    {
        /// <summary>
        /// Referenced by PSTNConfigGeneratorController.GetDetailsControllerName and
        /// SIPTrunkProvider.DetailsControllerName; changing it breaks both links.
        /// </summary>
        public const string ControllerName = "PSTNDetails";
        public const string BreadCrumbsName = "PSTN device";

        protected override string ConfigControllerName
        {
            get { return PSTNConfigGeneratorController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.PstnProvider; }
        }

        /// <summary>
        /// These overrides only delegate; they exist so that the breadcrumb attributes apply.
        /// </summary>
        [BreadCrumbs("Install new outside line", "PSTN device: Install new", ParentOfParent="Outside lines")]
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
            var model = base.CreateActivityModel(id);

            model.Items.Add(CreateClientItem(id));

            return model;
        }

        private ActivityItem CreateClientItem(string id)
        {
            // A null result means no client is connected for this id.
            SIPClientInfo clientInfo = this.PbxGuiService.GetSIPClientInfo(id);

            var item = new ActivityItem("Client") { Name = "Client" };
            if (clientInfo == null)
            {
                item.Text = "No client is connected";
            }
            else if (string.IsNullOrEmpty(clientInfo.UserAgent))
            {
                item.Text = string.Format("{0}", System.Web.HttpUtility.HtmlEncode(clientInfo.RemoteEndPoint));
            }
            else
            {
                item.Text = string.Format("{0}<br>{1}", System.Web.HttpUtility.HtmlEncode(clientInfo.UserAgent),
                    System.Web.HttpUtility.HtmlEncode(clientInfo.RemoteEndPoint));
            }

            return item;
        }
    }
}
