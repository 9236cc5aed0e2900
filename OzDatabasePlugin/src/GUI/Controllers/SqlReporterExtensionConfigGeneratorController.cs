/*
 * Builds a ReportDatabaseConfig from the call reporter view model, the stored config and the
 * posted form. It also names SqlReporterDetailsController and the shared database grid controller
 * as its partners.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.ViewModels;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    class SqlReporterExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<ReportDatabaseConfig, VmCallReporter, ISqlReporterGUIService>
    {
        public const string ControllerName = "SqlReporterConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return SqlReporterDetailsController.ControllerName; }
        }

        public override string GetGridControllerName
        {
            get { return DatabaseGridController.Name; }
        }

        protected override ReportDatabaseConfig GetConfigFromModel(VmCallReporter model, ReportDatabaseConfig storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // storedConfig is null only for a new config, which then comes out enabled. Otherwise
            // Enabled is copied from the stored one, for example false stays false.
            result.Enabled = storedConfig == null || storedConfig.Enabled;

            return result;
        }
    }
}
