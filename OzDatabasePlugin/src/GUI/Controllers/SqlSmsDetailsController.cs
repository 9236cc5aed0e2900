/*
 * MVC details controller for SQL SMS configurations, exported through MEF under the name
 * "SqlSmsDetails". It builds on the message queue extension details controller, typed on
 * SMSDatabaseConfig and ISqlSMSGUIService. It supplies the names, redirect URL and default message
 * type that the base needs. The action overrides only forward to the base while adding breadcrumb
 * attributes.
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
    [Export(typeof(IBreadCrumbsController)), ControllerExport(Name)]
    internal class SqlSmsDetailsController : VeltaBex.GUI.MessageQueue.AbstractMessageExtensionDetailsController<SMSDatabaseConfig, ISqlSMSGUIService>
    {
        public const string Name = "SqlSmsDetails";
        public const string BreadCrumbsName = "SQL SMS";

        protected override string ConfigControllerName
        {
            get { return SqlSmsExtensionConfigGeneratorController.ControllerName; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.SqlSms; }
        }

        [BreadCrumbs("Install new SQL API", "SQL SMS: Install new", ParentOfParent = "SQL API")]
        public override System.Web.Mvc.ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("SQL API", BreadCrumbsName)]
        public override System.Web.Mvc.ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        /// <summary>
        /// After an uninstall the user is sent back to the database grid rather than to an
        /// SMS-specific page.
        /// </summary>
        protected override string UninstallRedirectURL
        {
            get { return "/DatabaseGrid/Index"; }
        }

        /// <summary>
        /// Returns null, so this controller builds no activity category of its own.
        /// </summary>
        protected override DetailsCategory CreateActivity(string id)
        {
            return null;
        }

        protected override string DefaultMessageType
        {
            get { return "SMS"; }
        }

        /// <summary>
        /// Returns the same Name constant used in ControllerExport, the config generator's
        /// GetDetailsControllerName and the provider's DetailsControllerName, so those links stay
        /// consistent.
        /// </summary>
        protected override string ControllerName
        {
            get { return Name; }
        }
    }
}
