/*
 * Web UI details page for an email provider outside line. Most behaviour comes from the generic
 * message outside-line base controller; this class sets the controller names, breadcrumb labels,
 * example category and message type. On the activity panel, it adds a "Client" item describing the
 * connected server and removes the "Calls" and "History" items.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.BreadCrumbs;
using VeltaBex.Config.Email;
using VeltaBex.GUI.MessageQueue;
using EltaTor.Helpers;
using VeltaBex.GUI.Extension;

namespace TalnoTro.GUI
{
    /// <summary>
    /// Registered both as an MVC controller under Name and as a breadcrumbs provider through MEF.
    /// </summary>
    [ControllerExport(Name)]
    [Export(typeof(IBreadCrumbsController))]
    class EmailDetailsController : AbstractMessageOutsideLineDetailsController<EmailConfig, IEmailGUIService>, IBreadCrumbsController
    {
        public const string Name = "EmailDetails";
        public const string BreadCrumbsName = "Email provider";
        /// <summary>
        /// Ties the details page back to the generator controller by its registered name.
        /// </summary>
        protected override string ConfigControllerName { get { return EmailConfigGeneratorController.Name; } }

        protected override EltaTor.ExampleSolutions.SolutionCategory ExampleSolutionCategory
        {
            get { return EltaTor.ExampleSolutions.SolutionCategory.InviteFriends; }
        }

        /// <summary>
        /// Both overrides only call the base; they exist to attach page-specific breadcrumb
        /// attributes.
        /// </summary>
        [BreadCrumbs("Install new outside line", BreadCrumbsName + ": Install new", ParentOfParent = "Outside lines")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("Outside lines", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        /// <summary>
        /// Takes the base activity items, appends the client item, then removes any item labelled
        /// "Calls" or "History".
        /// </summary>
        protected override EltaTor.Templates.Details.Items.ActivityModel CreateActivityModel(string id)
        {
            var activityModel = base.CreateActivityModel(id);
            activityModel.Items.Add(CreateClientItem(id));
            activityModel.Items.RemoveAll(x => x.Label.Equals("Calls") || x.Label.Equals("History"));
            return activityModel;
        }

        /// <summary>
        /// Builds the "Client" item from the PBX extension info for this ID.
        /// </summary>
        private EltaTor.Templates.Details.Items.ActivityItem CreateClientItem(string id)
        {
            ExtensionInfo extensionInfo = PbxGuiService.GetExtensionInfo(id);

            var item = new EltaTor.Templates.Details.Items.ActivityItem("Server") { Name = "Client" };
            // A missing info object and empty ClientInfo both show the same "No server is
            // connected" text.
            if (extensionInfo == null)
            {
                item.Text = "No server is connected";
            }                
            else if (string.IsNullOrEmpty(extensionInfo.ClientInfo))
            {
                item.Text = "No server is connected";
            }
            else
            {
                // Text is HTML: ClientInfo in bold, a line break, then Description, inserted
                // without encoding.
                item.Text = String.Format("<b>{0}</b><br>{1}", extensionInfo.ClientInfo, extensionInfo.Description);
            }

            return item;
        }

        protected override string DefaultMessageType
        {
            get { return "Email"; }
        }
    }
}
