/*
 * MVC details controller for message reporter configs, exported by controller name and as a
 * breadcrumbs provider. It inherits the grid uninstall redirect and the null activity from
 * AbstractSQLDetailsController, links to the message reporter config generator by name and selects
 * the SQL message reporter example solutions.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;
using EltaTor;
using OzDatabasePlugin.Config;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    class SqlMessageReporterDetailsController : AbstractSQLDetailsController<MessageReportDatabaseConfig, ISqlMessageReporterGUIService>
    {
        public const string ControllerName = "SqlMessageReporterDetails";
        /// <summary>
        /// The label reads "Call reporter", the same text used in the breadcrumb attributes below.
        /// </summary>
        public const string BreadCrumbsName = "Call reporter";

        protected override string ConfigControllerName
        {
            get { return SqlMessageReporterExtensionConfigGeneratorController.ControllerName; }
        }

        [BreadCrumbs("Install new SQL API", "Call reporter: Install new", ParentOfParent = "SQL API")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        /// <summary>
        /// Only the base action runs here; the override exists in code just to carry the breadcrumb
        /// attribute.
        /// </summary>
        [BreadCrumbs("SQL API", "Call reporter")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SqlMessageReporter; }
        }
    }
}
