/*
 * MVC details controller for call reporter configurations, exported through MEF as an
 * IBreadCrumbsController under the name "SqlReporterDetails". AbstractSQLDetailsController does
 * the work, typed on ReportDatabaseConfig and ISqlReporterGUIService. This class supplies the
 * config generator controller name and the example solution category. Its two action overrides
 * only forward to the base in order to attach breadcrumb attributes.
 */
using System.ComponentModel.Composition;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using ServiceLocator = GarmeNia.ServiceLocator.ServiceLocator;

namespace OzDatabasePlugin.GUI.Controllers
{
    [Export(typeof(IBreadCrumbsController)), ControllerExport(ControllerName)]
    internal class SqlReporterDetailsController : AbstractSQLDetailsController<ReportDatabaseConfig, ISqlReporterGUIService>
    {
        public const string ControllerName = "SqlReporterDetails";
        public const string BreadCrumbsName = "Call reporter";

        protected override string ConfigControllerName
        {
            get { return SqlReporterExtensionConfigGeneratorController.ControllerName; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SqlCallReporter; }
        }
        
        /// <summary>
        /// Only adds the breadcrumb attribute; the result comes unchanged from the base CreateNew.
        /// </summary>
        [BreadCrumbs("Install new SQL API", "Call reporter: Install new", ParentOfParent = "SQL API")]
        public override System.Web.Mvc.ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        /// <summary>
        /// The second breadcrumb argument reuses BreadCrumbsName, so the label matches "Call
        /// reporter".
        /// </summary>
        [BreadCrumbs("SQL API", SqlReporterDetailsController.BreadCrumbsName)]
        public override System.Web.Mvc.ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
