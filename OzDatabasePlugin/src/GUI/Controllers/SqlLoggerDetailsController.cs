/*
 * MVC details controller for database logger configs, exported by controller name and as a
 * breadcrumbs provider. It inherits the grid uninstall redirect and the null activity from
 * AbstractSQLDetailsController, links to the logger config generator by name and selects the SQL
 * logger example solutions.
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
    class SqlLoggerDetailsController : AbstractSQLDetailsController<LoggerDatabaseConfig, ISqlLoggerGUIService>
    {
        public const string BreadCrumbsName = "Database logger";
        public const string ControllerName = "SqlLoggerDetails";

        protected override string ConfigControllerName
        {
            get { return SqlLoggerExtensionConfigGeneratorController.ControllerName; }
        }

        [BreadCrumbs("Install new SQL API", "Database logger: Install new", ParentOfParent = "SQL API")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        /// <summary>
        /// This override only calls the base action and adds the breadcrumb labels; CreateNew above
        /// does the same.
        /// </summary>
        [BreadCrumbs("SQL API", "Database logger")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SqlLogger; }
        }
    }
}
