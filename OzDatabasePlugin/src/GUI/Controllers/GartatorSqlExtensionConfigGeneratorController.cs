/*
 * Builds a GartatorDatabaseConfig from the gartator view model, the stored config and the posted
 * form. It also names the details and grid controllers this generator works with.
 */
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GUI.ViewModels;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    class GartatorSqlExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<GartatorDatabaseConfig, VmGartator, IGartatorSqlGUIService>
    {
        public const string ControllerName = "GartatorSqlConfigGenerator";
        public override string GetDetailsControllerName
        {
            get { return GartatorSqlDetailsController.ControllerName; }
        }

        public override string GetGridControllerName
        {
            get { return DatabaseGridController.Name; }
        }

        protected override GartatorDatabaseConfig GetConfigFromModel(VmGartator model, GartatorDatabaseConfig storedConfig, System.Web.Mvc.FormCollection receivedData)
        {
            var result = base.GetConfigFromModel(model, storedConfig, receivedData);

            // A new config, with no stored one, comes out enabled. An edited config keeps its
            // stored flag, so the value the base produced is always replaced. For example, a
            // stored Enabled of false gives false.
            result.Enabled = storedConfig == null || storedConfig.Enabled;

            return result;
        }
    }
}
