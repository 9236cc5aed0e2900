/*
 * Registers the web UI config-generator controller for email configurations and points it at the
 * email details controller.
 */
using System.Web.Mvc;
using VeltaBex.Config.Email;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace TalnoTro.GUI
{
    [ControllerExport(Name)]
    class EmailConfigGeneratorController : BaseExtensionConfigGeneratorController<EmailConfig, EmailConfig, IEmailGUIService>
    {
        public const string Name = "EmailConfigGenerator";

        /// <summary>
        /// Links the generator to the details page by that controller's registered name.
        /// </summary>
        public override string GetDetailsControllerName
        {
            get
            {
                return EmailDetailsController.Name;
            }
        }
    }
}
