/*
 * Specializes the generic config-generator controller for the addressbook's global settings by
 * supplying the details controller name, the display title and the redirect targets. A successful
 * post and a cancel both return to /Addressbook/Index.
 */
using VelraVia.GUI.Models;
using VelraVia.GUI.Service;
using VeltaBex.Config.Addressbook;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace VelraVia.GUI.Controllers.Config
{
    [ControllerExport(Name)]
    class AddressbookConfigGeneratorController
        : BaseConfigGeneratorController<AddressbookConfig, AddressbookConfigGeneratorModel, IAddressbookEntityConfigGUIService>
    {
        public const string Name = "AddressbookConfig";

        public override string GetDetailsControllerName
        {
            get { return "Addressbook"; }
        }

        protected override string GetDisplayName
        {
            get { return ("Addressbook Configuration"); }
        }

        /// <summary>
        /// The format string has no placeholders, so the empty argument array leaves the path
        /// unchanged.
        /// </summary>
        public override string PostRedirectUrl { get { return (string.Format("/Addressbook/Index", new object[] { })); } }

        public override string CancelRedirectUrl { get { return PostRedirectUrl; } }
    }
}
