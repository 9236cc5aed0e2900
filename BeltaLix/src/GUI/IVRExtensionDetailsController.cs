/*
 * Details page controller for this extension type, found through its export attributes. It
 * supplies only names and an example-solution category. Its create and details actions pass
 * straight to the base class, so breadcrumb attributes can be attached to them.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;
using VeltaBex.Config.GartatorExtension;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace BeltaLix.GUI
{
    [ControllerExport("GartaTorExtensionDetails")]
    [Export(typeof(IBreadCrumbsController))]
    class IVRExtensionDetailsController : ExtensionDetailsController<GartaTorExtensionConfig, IExtensionGUIService<GartaTorExtensionConfig>>, IBreadCrumbsController
    {
        public const string ControllerName = "GartaTorExtensionDetails";
        public const string BreadCrumbsName = "GartaTor Extension";

        protected override string ConfigControllerName
        {
            // This must equal the ControllerExport name and the Name constant of the config
            // generator controller, or links to the configuration page will not resolve.
            get { return "GartaTorExtensionConfigGenerator"; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.IvrExtension; }
        }

        [BreadCrumbs("Install new extension", "GartaTor Extension: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            // This override exists only to carry the breadcrumb attribute; it adds no behaviour.
            return base.CreateNew();
        }

        [BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
