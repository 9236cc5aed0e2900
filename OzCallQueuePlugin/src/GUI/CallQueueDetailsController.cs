using System.ComponentModel.Composition;
using System.Web.Mvc;
using VeltaBex.Config.CallQueues;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;

namespace OzCallQueuePlugin.GUI
{
    /// <summary>
    /// Details page of a call queue, the target of CallQueueConfigGenerator.
    /// </summary>
    [Export(typeof(IBreadCrumbsController))]
    [ControllerExport(ControllerName)]
    internal class CallQueueDetailsController : ExtensionDetailsController<CallQueueConfig, ICallQueueGUIService>, IBreadCrumbsController
    {
        public const string ControllerName = "CallQueueDetails";
        public const string BreadCrumbsName = "Call queue";

        protected override string ConfigControllerName
        {
            get { return CallQueueConfigGeneratorController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.CallQueue; }
        }

        [BreadCrumbs("Install new extension", "Call queue: Install new", ParentOfParent = "Extensions")]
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
