/*
 * MVC controller for the echo/sound test details pages, built on the generic extension details
 * controller and also exported as a breadcrumbs controller. It links back to the config generator
 * by name and uses the echo/sound test category of example solutions. CreateNew and DetailsIndex
 * are overridden only to attach breadcrumb attributes, and the work itself is left to the base
 * class.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;

using VeltaBex.Config.EchoSound;
using VeltaBex.GUI.Extension;
using GarmeNia.ServiceLocator;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace JalriDex.GUI
{
    [Export(typeof(IBreadCrumbsController))]
    [ControllerExport(ControllerName)]
    internal class EchoSoundDetailsController : ExtensionDetailsController<EchoSoundConfig, IEchoSoundGUIService>, IBreadCrumbsController
    {
        /// <summary>
        /// The config generator controller and the extension provider both refer to this name to
        /// reach this controller.
        /// </summary>
        public const string ControllerName = "EchoSoundDetails";
        public const string BreadCrumbsName = "Echo / sound test";

        protected override string ConfigControllerName
        {
            get { return EchoSoundConfigGeneratorController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.EchoSoundTest; }
        }

        [BreadCrumbsAttribute("Install new extension", "Echo / sound test: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbsAttribute("Extensions", "Echo / sound test")]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }
    }
}
