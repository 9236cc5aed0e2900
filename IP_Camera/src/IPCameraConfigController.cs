/*
 * Config page controller that adds the selectable time profiles to the model built for a config,
 * and names IPCameraDetailsController as its details page.
 */
using System.Collections.Generic;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.TimeProfiles;
using EltaTor;
using VeltaBex;

namespace IP_Camera
{
    [ControllerExport("IPCameraConfig")]
    class IPCameraConfigController : BaseExtensionConfigGeneratorController<IPCameraConfig, IPCameraConfigGeneratorModel, IIPCameraGUIService>
    {
        public const string Name = "IPCameraConfig";
        private readonly ITimeProfileGUIService timeProfileGuiService;

        public IPCameraConfigController()
        {
            timeProfileGuiService = CreateWCFService<ITimeProfileGUIService>();
        }

        public override string GetDetailsControllerName
        {
            get { return IPCameraDetailsController.Name; }
        }

        protected override IPCameraConfigGeneratorModel GetModelFromConfig(IPCameraConfig config, IIPCameraGUIService guiService)
        {
            IPCameraConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);
            List<VeltaBex.Config.TimeProfiles.TimeProfile> profiles = timeProfileGuiService.GetAllConfig();
            // Dictionary.Add throws on a repeated key, so no stored profile may share an ID with
            // another profile or with AlwaysTimeProfile.
            model.TimeProfiles.Add(IPCameraConfig.AlwaysTimeProfile, "Always");
            foreach (var profile in profiles)
            {
                model.TimeProfiles.Add(profile.ID, profile.ProfileName);
            }

            return model;
        }
    }
}
