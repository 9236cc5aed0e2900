/*
 * MVC details controller for gartator SQL configs, exported by controller name and as a
 * breadcrumbs provider. Unlike the other SQL details controllers, it derives directly from
 * ExtensionDetailsController. It therefore does not take the database-grid uninstall redirect or
 * the null activity from AbstractSQLDetailsController. It links to its config generator by name
 * and selects the gartator example solutions.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;
using VeltaBex.GUI.Extension;
using EltaTor;
using OzDatabasePlugin.Config;
using EltaTor.ExampleSolutions;
using EltaTor.Templates;
using EltaTor.Templates.Details;
using EltaTor.BreadCrumbs;

namespace OzDatabasePlugin.GUI.Controllers
{
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    class GartatorSqlDetailsController : ExtensionDetailsController<GartatorDatabaseConfig, IGartatorSqlGUIService>, IBreadCrumbsController
    {
        public const string BreadCrumbsName = "Gartator SQL";

        public const string ControllerName = "GartatorSql";

        protected override string ConfigControllerName
        {
            get { return GartatorSqlExtensionConfigGeneratorController.ControllerName; }
        }

        /// <summary>
        /// This override adds only the breadcrumb labels; the action itself is the base one, and
        /// DetailsIndex below works the same way.
        /// </summary>
        [BreadCrumbs("Install new SQL API", "Gartator SQL: Install new", ParentOfParent = "SQL API")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("SQL API", "Gartator SQL")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SqlGartator; }
        }
    }
}
