/*
 * MVC details controller for database authenticator configs, exported by controller name and as a
 * breadcrumbs provider. It inherits the grid uninstall redirect and the null activity from
 * AbstractSQLDetailsController. It points to its config generator by controller name and selects
 * the SQL authenticator example solutions.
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
    class SqlAuthDetailsController : AbstractSQLDetailsController<AuthDatabaseConfig, ISqlAuthGUIService>
    {
        public const string BreadCrumbsName = "Database authenticator";
        public const string ControllerName = "SqlAuthDetails";

        protected override string ConfigControllerName
        {
            get { return SqlAuthExtensionConfigGeneratorController.ControllerName; }
        }

        /// <summary>
        /// This override adds only the breadcrumb labels; behaviour is the base action's, and the
        /// same holds for DetailsIndex.
        /// </summary>
        [BreadCrumbs("Install new SQL API", "Database authenticator: Install new", ParentOfParent = "SQL API")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("SQL API", "Database authenticator")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SqlAuthenticator; }
        }
    }
}
