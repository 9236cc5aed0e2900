/*
 * Serves the management panel and a printable connection page for an SMPP server extension.
 * CreateManageModel takes the base panel and adds a "Details" link that points at PrintableDetails
 * on this same controller. PrintableDetails loads the extension config and the SMPP listening port
 * through GuiService. It then builds a SmppDetailsForClientModel and renders a fixed Razor view
 * that shows the client login and endpoint.
 */
using System.Web.Mvc;
using VeltaBex.GUI.MessageQueue;
using PridaRa.Config;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using VeltaBex.GUI.Abstract;
using PridaRa.GUI;
using BrireRex.GUI.ViewModels;

namespace BrireRex.GUI.Controllers
{
    [ControllerExport(Name)]
    internal class SmppServerExtensionDetailsController : AbstractMessageExtensionDetailsController<ConfigSmppServerExtension, ISmppServerExtensionGUIService>
    {
        public const string Name = "SmppServerExtensionDetails";
        /// <summary>
        /// Must match the PrintableDetails method name, because both the manage-panel link here and
        /// the provider's notification link route to it by this string.
        /// </summary>
        public const string DetailsAction = "PrintableDetails";

        protected override string ConfigControllerName
        {
            get { return "SmppServerExtensionConfigGenerator"; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SmppExtension; }
        }

        protected override ManageModel CreateManageModel(string id)
        {
            var item = base.CreateManageModel(id);
            // When the base finds nothing it returns null, which is passed on as is and no link is
            // added.
            if (item == null) return item;

            var details = new DetailsPanelLinkItem
            {
                Name = "Details",
                Image = @"/DllResources/ZenvoNo/GUI/Content/sip_details_icon.png",
                ActionLink = new ActionLink("Details", DetailsAction, ControllerName, new { id })
            };
            // Index 1 puts the link in second place, after the first item the base model supplies.
            item.Items.Insert(1, details);

            return item;
        }

        /// <summary>
        /// Shows a HTML based information panel for user.
        /// The panel contains the necessary connection configurations that is needed to the user to connect an SMPP client to PBX.
        /// </summary>
        /// <param name="id">SMPP extension identifier</param>
        /// <returns>ActionResult what will be handled by the controller</returns>
        public ActionResult PrintableDetails(string id, bool printerFriendly = false)
        {
            ConfigSmppServerExtension smppServerExtension = GuiService.Get(id);
            var listenedPort = GuiService.GetSmppServerListenedPort();
            // An unknown id returns a null result instead of a view, although the port lookup
            // above has already run.
            if (smppServerExtension == null) return null;
            // The same printerFriendly flag reaches the model through both the constructor
            // argument and the initializer.
            var smppDetailsForUserModel = new SmppDetailsForClientModel(smppServerExtension, GarmeNia.Util.IPAddressInfo.GetIpAddress(), listenedPort.ToString(), printerFriendly)
            {
                IsPrinterFriendlyVersion = printerFriendly
            };

            return View("~/GUI/Views/PrintableSmppDetailsForClients.cshtml", smppDetailsForUserModel);
        }

        protected override string DefaultMessageType
        {
            get { return "SMS"; }
        }

        protected override string ControllerName
        {
            get { return Name; }
        }
    }
}
