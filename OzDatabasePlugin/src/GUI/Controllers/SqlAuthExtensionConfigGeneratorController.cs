/*
 * Builds an AuthDatabaseConfig from the authenticator view model, the stored config and the posted
 * form. It also gives the names of the matching details and grid controllers.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.ViewModels;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    class SqlAuthExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<AuthDatabaseConfig, VmAuthenticator, ISqlAuthGUIService>
    {
        public const string ControllerName = "SqlAuthConfigGenerator";
        public override string GetDetailsControllerName
        {
            get { return SqlAuthDetailsController.ControllerName; }
        }

        public override string GetGridControllerName
        {
            get { return DatabaseGridController.Name; }
        }

        protected override AuthDatabaseConfig GetConfigFromModel(VmAuthenticator model, AuthDatabaseConfig storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // True when nothing is stored yet; otherwise the stored flag is carried over. As a
            // result, saving the form never changes Enabled.
            result.Enabled = storedConfig == null || storedConfig.Enabled;

            return result;
        }
    }
}
