/*
 * Details page controller for API extensions, exported both as an MVC controller and as a
 * breadcrumbs controller. It adds no behaviour of its own. The property overrides name the config
 * generator and the API example solution category. The two action overrides only call the base so
 * they can carry breadcrumb attributes.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;
using VeltaBex.ApiExtension;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace ZenvoNo.GUI.ApiExtension
{
    [EltaTor.ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    class APIExtensionDetailsController : ExtensionDetailsController<APIExtensionConfig,IExtensionGUIService<APIExtensionConfig>>, IBreadCrumbsController
    {
        /// <summary>
        /// Used in the export attribute, and by the generator controller and ApiExtensionProvider
        /// to reach this controller.
        /// </summary>
        public const string ControllerName = "APIExtensionDetails";
        public const string BreadCrumbsName = "API Extension";

        protected override string ConfigControllerName
        {
            get { return APIExtensionConfigGeneratorController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.API; }
        }

        [BreadCrumbs("Install new extension", "API Extension: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
