/*
 * Config generator controller for conference rooms, exported under its Name constant, which routes
 * to the conference room details controller.
 */
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;

namespace JalvoNix.GUI
{
    [ControllerExport(Name)]
    class ConferenceRoomConfigGeneratorController : BaseExtensionConfigGeneratorController<ConferenceRoomConfig, ConferenceRoomConfig, IConferenceRoomGUIService>
    {
        public const string Name = "ConferenceRoomConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return ConferenceRoomDetailsController.ControllerName; }
        }
    }
}
