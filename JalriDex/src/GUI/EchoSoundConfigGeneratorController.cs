/*
 * MVC controller that generates echo/sound test configurations through the shared base generator
 * and sends users to the EchoSoundDetails controller for the details view.
 */
using System.Web.Mvc;
using VeltaBex.Config.EchoSound;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.GUI.Extension;
using EltaTor;

namespace JalriDex.GUI
{
    [ControllerExport(Name)]
    public class EchoSoundConfigGeneratorController : BaseExtensionConfigGeneratorController<EchoSoundConfig, EchoSoundConfig, IEchoSoundGUIService>
    {
        public const string Name = "EchoSoundConfigGenerator";

        public override string GetDetailsControllerName
        {
            get { return EchoSoundDetailsController.ControllerName; }
        }
    }
}
