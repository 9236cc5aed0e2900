/*
 * Builds a MessageReportDatabaseConfig from the message reporter view model, the stored config and
 * the posted form. It also names the matching details controller and the shared database grid
 * controller.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.ViewModels;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    class SqlMessageReporterExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<MessageReportDatabaseConfig, VmMessageReporter, ISqlMessageReporterGUIService>
    {
        public const string ControllerName = "SqlMessageReporterConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SqlMessageReporterDetailsController.ControllerName; }
        }

        public override string GetGridControllerName
        {
            get { return DatabaseGridController.Name; }
        }

        protected override MessageReportDatabaseConfig GetConfigFromModel(VmMessageReporter model, MessageReportDatabaseConfig storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // A first save gives an enabled config. Later saves copy the stored flag, so a
            // disabled config stays disabled whatever the form held.
            result.Enabled = storedConfig == null || storedConfig.Enabled;


            return result;
        }
    }
}
