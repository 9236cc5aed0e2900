/*
 * Serves the SIP extension pages by reusing the generic extension details controller and adding
 * SIP-specific parts. These are breadcrumbs, a link to the config generator, a Details entry in
 * the manage panel, a Client activity item and a printable account-details page. The Client item
 * combines four sources for one id: the PBX status, the telephone whose SIP account equals the id,
 * the PBX's live client info and the stored extension config. PrintableDetails is the target of
 * the Details links and builds its view from the stored extension and the PBX settings.
 */
using System.ComponentModel.Composition;
using System.Linq;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.Templates.EntityDetails;
using EltaTor.Templates.Details;
using System.Web;
using System.Web.Mvc;
using EltaTor.Templates.Details.Items;
using VeltaBex.Config.Telephones;
using VeltaBex.Telephones;
using VeltaBex.Config.PBX;
using GarmeNia.Util;

namespace ZenvoNo.GUI.SIPExtension
{
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    internal class SIPExtensionDetailsController : ExtensionDetailsController<SIPExtensionInfo, ISIPExtensionGUIService>, IBreadCrumbsController
    {
        /// <summary>
        /// Used by the export attribute and by every ActionLink here, so the Details links route
        /// back to this controller.
        /// </summary>
        public const string ControllerName = "SIPExtensionDetails";
        public const string BreadCrumbsName = "SIP Extension";

        /// <summary>
        /// Action name of PrintableDetails, which the Details links point to.
        /// </summary>
        public const string DetailsAction = "PrintableDetails";

        protected override EltaTor.ExampleSolutions.SolutionCategory ExampleSolutionCategory
        {
            get { return EltaTor.ExampleSolutions.SolutionCategory.HowToDisplaySIPAccountDetails; }
        }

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

        protected override string ConfigControllerName
        {
            get
            {
                // Configuration actions for SIP extensions go to the SIP config generator
                // controller.
                return SIPExtensionExtensionConfigGeneratorController.Name;
            }
        }

        protected override NewDetailsModel CreateModifyModel(string id)
        {
            NewDetailsModel resultModel = base.CreateModifyModel(id);
            if (resultModel == null) return null;

            return resultModel;
        }

        /// <summary>
        /// A null model from the base passes through untouched. Inserting at index 1 puts the
        /// Details link right after the base panel's first item.
        /// </summary>
        protected override ManageModel CreateManageModel(string id)
        {
            ManageModel resultModel = base.CreateManageModel(id);
            if (resultModel == null) return resultModel;

            DetailsPanelLinkItem printableDetailsLink = new DetailsPanelLinkItem()
            {
                Name = "Details",
                Image = "/DllResources/ZenvoNo/GUI/Content/sip_details_icon.png",
                ActionLink = new ActionLink("Details", DetailsAction, ControllerName, new { id = id })
            };

            resultModel.Items.Insert(1, printableDetailsLink);

            return resultModel;
        }

        /// <summary>
        /// Appends the Client item after the activity items the base supplies.
        /// </summary>
        protected override EltaTor.Templates.Details.Items.ActivityModel CreateActivityModel(string id)
        {
            ActivityModel resultModel = base.CreateActivityModel(id);

            resultModel.Items.Add(CreateClientItem(id));
            return resultModel;
        }

        /// <summary>
        /// Turns on the raw log display for SIP extensions.
        /// </summary>
        protected override bool GetDisplayRawLog()
        {
            return true;
        }
        /// <summary>
        /// Builds a Message category whose link, labelled for example "SIP account 1001", opens the
        /// printable details of that account.
        /// </summary>
        private DetailsCategory CreateMessageModifyState(string id)
        {
            string linkname = "SIP account " + id;
            ActionLink actionLink = new ActionLink(linkname, DetailsAction, ControllerName, new { id = id });

            SIPDetailsMessageItem linkModel = new SIPDetailsMessageItem(id, actionLink);


            return new DetailsCategory("Message", "~/GUI/Views/SIPDetailsMessage.cshtml", linkModel);
        }

        private EltaTor.Templates.Details.Items.ActivityItem CreateClientItem(string id)
        {
            // Status comes from the PBX; only Enabled with client info shows the live endpoint.
            var status = PbxGuiService.GetStatus(id);

            var result = new EltaTor.Templates.Details.Items.ActivityItem("Client")
            {
                Name = "Client"
            };

            var phoneService = base.CreateWCFService<ITelephoneGUIService>();
            // Phones without a SIP account are skipped. The match on the id is exact and
            // case-sensitive, and the first matching phone is used.
            var phone = phoneService.GetAllConfig().Where(phone_ => !string.IsNullOrEmpty(phone_.SipAccount) && phone_.SipAccount.Equals(id)).FirstOrDefault();

            var clientInfo = PbxGuiService.GetSIPClientInfo(id);

            var extensionConfig = GuiService.Get(id);
            
            // Starts empty so that an Enabled status with no client info yields a blank item rather
            // than null.
            result.Text = "";
            // Any status other than Enabled is treated as disconnected and shows the last known IP
            // address if one is stored.
            if (status.StatusType != VeltaBex.GUI.Extension.ExtensionGUIStatusType.Enabled)
            {
                // A phone without a Model gets neither a name line nor a web-interface link.
                if (phone != null && phone.Model != null)
                {
                    result.Text += string.Format("{0}<br>", phone.GetDisplayName());
                }

                result.Text += "No client is connected";

                if (extensionConfig != null && !string.IsNullOrEmpty(extensionConfig.LastIPAddress))
                {
                    result.Text += string.Format("<br>Last: {0}", HttpUtility.HtmlEncode(extensionConfig.LastIPAddress));
                }

                if (phone != null && phone.Model != null)
                {
                    result.Text += string.Format("<br><a href='#' onclick='javascript:window.open(\"{0}\", \"_blank\");'>Open web interface</a>", phone.ConfigUrl);
                }
            }
            else if (clientInfo != null)
            {
                if (phone != null && phone.Model != null)
                {
                    result.Text += string.Format("{0}<br>", phone.GetDisplayName());
                }

                // Without a user agent only the remote endpoint is shown; otherwise agent and
                // endpoint go on two lines. Each value is HTML-encoded because Text is output as
                // markup.
                if (string.IsNullOrEmpty(clientInfo.UserAgent))
                {
                    result.Text += string.Format("{0}", HttpUtility.HtmlEncode(clientInfo.RemoteEndPoint));
                }
                else
                {
                    result.Text += string.Format("{0}<br>{1}", HttpUtility.HtmlEncode(clientInfo.UserAgent), HttpUtility.HtmlEncode(clientInfo.RemoteEndPoint));
                }

                if (phone != null && phone.Model != null)
                {
                    result.Text += string.Format("<br><a href='#' onclick='javascript:window.open(\"{0}\", \"_blank\");'>Open web interface</a>", phone.ConfigUrl);
                }
            }
            
            return result;
        }

        
        /// <summary>
        /// Returns null when either the extension or the PBX settings cannot be read. The extension
        /// ID is passed three times to the details model, together with the authorization name and
        /// password. printerFriendly only sets a flag on the model, so the same view serves both
        /// forms.
        /// </summary>
        public ActionResult PrintableDetails(string id, bool printerFriendly = false)
        {
            var sipExtensionConfig = GuiService.Get(id);
            var sipService = CreateWCFService<ISIPExtensionGUIService>();
            PBXConfig pbxConfig = sipService.GetPBXSettings();

            if (sipExtensionConfig == null || pbxConfig == null)
            {
                return null;
            }

            var model = new SIPDetailsModel(pbxConfig, sipExtensionConfig, IPAddressInfo.GetIpAddress(), sipExtensionConfig.ID, sipExtensionConfig.ID, sipExtensionConfig.ID, sipExtensionConfig.AuthorizationName, sipExtensionConfig.Password);

            model.IsPrinterFriendlyVersion = printerFriendly;

            return View("~/GUI/Views/PrintableExtDetails.cshtml", model);
        }

        /// <summary>
        /// Leaves logger naming for this extension to SIPConstants.
        /// </summary>
        protected override string GetLoggerName(string id)
        {
            return SIPConstants.GetLoggerName(id);
        }
    }
}
