/*
 * Serves the ring group details page and the create page by forwarding to the generic extension
 * details controller for ring group configs. The overrides name
 * RingGroupExtensionConfigGeneratorController as the configuration controller and RingGroup as the
 * example-solution category. CreateNew and DetailsIndex only call the base and add breadcrumb
 * attributes. The config generator controller and the provider use ControllerName to link back to
 * this controller.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace ZenvoNo.GUI.RingGroup
{
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    internal class RingGroupDetailsController : VeltaBex.GUI.Extension.ExtensionDetailsController<VeltaBex.Config.RingGroup.RingingGroupConfig, IRingGroupsGUIService>, IBreadCrumbsController
    {
        /// <summary>
        /// Used as the MVC controller name in the export attribute, and by other ring group classes
        /// to build links to this controller.
        /// </summary>
        public const string ControllerName = "RingGroupDetails";
        public const string BreadCrumbsName = "Ring group";

        protected override string ConfigControllerName
        {
            get { return RingGroupExtensionConfigGeneratorController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.RingGroup; }
        }

        /// <summary>
        /// Places the create page under "Extensions" in the breadcrumb trail, with "Install new
        /// extension" as its parent.
        /// </summary>
        [EltaTor.BreadCrumbs.BreadCrumbs("Install new extension", "Ring group: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [EltaTor.BreadCrumbs.BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
