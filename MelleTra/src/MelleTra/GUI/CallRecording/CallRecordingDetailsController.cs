/*
 * Shows a call recording rule on the shared extension details page. It links to the config
 * generator for editing, drops the dial plan entry from the manage model and supplies no activity
 * model.
 */
using EltaTor;
using EltaTor.BreadCrumbs;
using System.Web.Mvc;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.Grid;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI.Extension;

namespace MelleTra.GUI.CallRecording
{
    [ControllerExport(ControllerName)]
    class CallRecordingDetailsController : ExtensionDetailsController<CallRecordingConfig,
        ICallRecordingGuiService2>
    {
        public const string ControllerName = "CallRecordingDetails";
        /// <summary>
        /// Breadcrumbs reuse the call recording list controller name.
        /// </summary>
        public const string BreadCrumbsName = CallRecordingController.CONTROLLER_NAME;

        protected override EltaTor.ExampleSolutions.SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.PublicService; }
        }

        protected override string ConfigControllerName
        {
            get { return CallRecordingConfigGeneratorController.ControllerName; }
        }

        protected override ManageModel CreateManageModel(string id)
        {
            var model = base.CreateManageModel(id);

            // FindIndex returns -1 when no item is named DialPlan, and the model is then returned
            // unchanged.
            var dialPlanItemIndex = model.Items.FindIndex(item => item.Name == "DialPlan");
            if (dialPlanItemIndex > -1)
            {
                model.Items.RemoveAt(dialPlanItemIndex);
            }

            return model;
        }

        protected override EltaTor.Templates.Details.Items.ActivityModel CreateActivityModel(string id)
        {
            return null;
        }
    }
}
