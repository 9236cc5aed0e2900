/*
 * Details page controller for a camera extension. It points back to IPCameraConfigController,
 * files its examples under the IP camera category, and adds a live video link to the manage panel.
 */
using VeltaBex;
using VeltaBex.GUI.Extension;
using GarmeNia.Settings;
using GarmeNia.WCF;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;

namespace IP_Camera
{
    [ControllerExport("IPCameraDetails")]
    class IPCameraDetailsController : ExtensionDetailsController<IPCameraConfig, IIPCameraGUIService>
    {
        public const string Name = "IPCameraDetails";

        protected override string ConfigControllerName
        {
            get { return IPCameraConfigController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.IpCamera; }
        }

        protected override ManageModel CreateManageModel(string id)
        {
            var manageModel = base.CreateManageModel(id);
            // The link opens DisplayCameraController.Index with this extension's id and loads it
            // in the tabbed area; inserting at index 3 makes it the fourth item, so the base model
            // must already hold at least three.
            DetailsPanelLinkItem item =
                new DetailsPanelLinkItem
                {
                    Name = "Log",
                    Image = "/Content/_images/EntityDetails/eventlog.png",
                    ActionLink = new ActionLink("Live video stream", "Index", DisplayCameraController.Name, new { id = id }),
                    LoadTarget = DetailsLoadTarget.Tabber
                };

            manageModel.Items.Insert(3, item);
            return manageModel;
        }
    }
}
