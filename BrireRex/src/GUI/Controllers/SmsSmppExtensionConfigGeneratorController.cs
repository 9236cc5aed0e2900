/*
 * Maps the SMPP driver config to and from its form view model. It adds the TON handling and bind
 * port fields to what the base generator maps, and pairs it with a details controller that links
 * back to it by name. The details controller extends the base information text with an image link
 * and attaches breadcrumb labels to its create and details pages.
 */
using System.ComponentModel.Composition;
using System.Web;
using System.Web.Mvc;
using VeltaBex.Message;
using PridaRa.Config;
using BrireRex.GUI.Controllers;
using BrireRex.GUI.ViewModels;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using VeltaBex.GUI.ConfigGenerator;

namespace BrireRex.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    internal class SmsSmppExtensionConfigGeneratorController : BaseMessageHandlerConfigGeneratorController<ConfigSmppDriver, VmSmppDriver, ISmppGUIService>
    {
        public const string ControllerName = "SmsSmppConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SmsSmppDetailsController.ControllerName; }
        }

        protected override VmSmppDriver GetModelFromConfig(ConfigSmppDriver config, ISmppGUIService guiService)
        {
            VmSmppDriver model = base.GetModelFromConfig(config, guiService);
            // The casts between UnspecifiedTON and Ton rely on the two enums sharing numeric
            // values.
            model.HandleUnspecifiedTon = (UnspecifiedTON)config.HandleUnspecifiedTon;
            // BindToPort is copied as is in both directions, with no conversion.
            model.BindToPort = config.BindToPort;
            
            return model;
        }

        protected override ConfigSmppDriver GetConfigFromModel(VmSmppDriver model, ConfigSmppDriver storedConfig, FormCollection receivedData)
        {
            ConfigSmppDriver config = base.GetConfigFromModel(model, storedConfig, receivedData);
            // Reverse of the cast in GetModelFromConfig, so an unchanged form keeps the stored TON
            // setting.
            config.HandleUnspecifiedTon = (Ton)model.HandleUnspecifiedTon;
            config.BindToPort = model.BindToPort;
            // A new connection starts enabled. An edit keeps the stored enabled flag.
            config.Enabled = storedConfig == null || storedConfig.Enabled;
       
            return config;
        }
    }

    /// <summary>
    /// Exported as a breadcrumbs controller as well as a controller, like the GSM modem details
    /// controller.
    /// </summary>
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    internal class SmsSmppDetailsController : SmsCommonDetailsController<ConfigSmppDriver, ISmppGUIService>, IBreadCrumbsController
    {
        public const string ControllerName = "SmsSmppDetails";
        public const string BreadCrumbsName = "SMPP connection";

        protected override string ConfigControllerName
        {
            get { return SmsSmppExtensionConfigGeneratorController.ControllerName; }
        }

        protected override string InformationText
        {
            get
            {
                // The image source comes from Pictures.SmppAndroidQrCode, inserted at the {0}
                // placeholder, and the link opens in a new browser window.
                return base.InformationText + string.Format("<br /><br /><a href=\"https://play.google.com/store/apps/details?id=com.ozeki.androidsmppsmsgatewaylite&feature=more_from_developer\" target=\"_blank\"><img src=\"{0}\" alt=\"Ozeki Android SMPP Gateway\" title=\"Ozeki Android SMPP Gateway\" /></a>", Pictures.SmppAndroidQrCode);
            }
        }
        /// <summary>
        /// Selects the SMPP category of example solutions for this page.
        /// </summary>
        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SmppConnection; }
        }

        /// <summary>
        /// The override adds nothing but the install-page breadcrumb labels; the base action runs
        /// unchanged.
        /// </summary>
        [BreadCrumbsAttribute("Install new outside line", "SMPP connection: Install new", ParentOfParent = "Outside lines")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        /// <summary>
        /// As with CreateNew, only the breadcrumb labels for the details page are added here.
        /// </summary>
        [BreadCrumbsAttribute("Outside lines", "SMPP connection")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
