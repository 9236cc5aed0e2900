/*
 * Builds a LoggerDatabaseConfig from the logger view model, the stored config and the posted form.
 * It also names the logger details controller and the shared database grid controller.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.ViewModels;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    class SqlLoggerExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<LoggerDatabaseConfig, VmLogger, ISqlLoggerGUIService>
    {
        public const string ControllerName = "SqlLoggerConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SqlLoggerDetailsController.ControllerName; }
        }

        public override string GetGridControllerName
        {
            get { return DatabaseGridController.Name; }
        }

        protected override LoggerDatabaseConfig GetConfigFromModel(VmLogger model, LoggerDatabaseConfig storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // With no stored config the result is enabled. Otherwise the stored flag wins over
            // whatever the base produced, so for example a stored false stays false.
            result.Enabled = storedConfig == null || storedConfig.Enabled;

            return result;
        }
    }
}
