/*
 * Config generator controller for API extensions, exported as "APIExtensionConfigGenerator". The
 * base class does the work, and GetDetailsControllerName points it to the details controller.
 */
using VeltaBex.ApiExtension;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.ConfigGenerator;

namespace ZenvoNo.GUI.ApiExtension
{
    [EltaTor.ControllerExport("APIExtensionConfigGenerator")]
    public class APIExtensionConfigGeneratorController : BaseExtensionConfigGeneratorController<APIExtensionConfig,APIExtensionConfig,IExtensionGUIService<APIExtensionConfig>>
    {
        /// <summary>
        /// Matches the export name above; APIExtensionDetailsController refers to this controller
        /// through it.
        /// </summary>
        public const string Name = "APIExtensionConfigGenerator";
        public const string DisplayName = "API extension";

        public override string GetDetailsControllerName
        {
            get { return APIExtensionDetailsController.ControllerName; }
        }
    }
}
