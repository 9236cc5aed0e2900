/*
 * Describes the echo/sound test extension to the GUI and exposes it as a WCF service that
 * implements IEchoSoundGUIService. It supplies display texts, an icon for each state, the category
 * placement, and the type name that links GUI entries to EchoSoundExtension. Config access comes
 * from the base provider through IEchoSoundConfigStore. Every value here is constant except the
 * per-extension logger name.
 */
using System.ComponentModel.Composition;

using VeltaBex.Config.EchoSound;
using VeltaBex.GUI.Extension;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor;

namespace JalriDex.GUI
{
    [WCFService(typeof(EchoSoundExtensionProvider), typeof(IEchoSoundGUIService))]
    internal class EchoSoundExtensionProvider : BaseExtensionProvider<IEchoSoundConfigStore, EchoSoundConfig>, IEchoSoundGUIService
    {
        public override string DisplayName
        {
            get { return "Echo / sound test"; }
        }

        public override string ShortDescription
        {
            get { return "Echo/sound testing is an ideal tool to test telephone equipment or SIP client software."; }
        }

        public override string LongDescription
        {
            get { return "Echo/sound test is an extension which can be called when other extensions want to check their phone line."; }
        }
  
        public override string ConfigGuideURL
        {
            get { return "http://www.phone-docs.example/echo-test-738.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/JalriDex/GUI/Content/extension_echo.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/JalriDex/GUI/Content/extension_echo_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/JalriDex/GUI/Content/extension_echo_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/JalriDex/GUI/Content/extension_echo_error.png"; }
        }

        /// <summary>
        /// Builds the logger name for one extension. For example, id "echo1" gives
        /// "Extension.EchoSound.echo1".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.EchoSound." + id;
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }

        /// <summary>
        /// Equals EchoSoundExtension.TypeName, the value each running extension reports as its
        /// Type.
        /// </summary>
        public override string TypeName
        {
            get { return EchoSoundExtension.TypeName; }
        }

        protected override string DetailsControllerName
        {
            get { return EchoSoundDetailsController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "PBX Services"; }
        }

        /// <summary>
        /// Item order 3 and category order 1 set where this entry appears within the "PBX Services"
        /// category.
        /// </summary>
        public override int CategoryItemOrder
        {
            get { return 3; }
        }

        public override int CategoryOrder
        {
            get { return 1; }
        }
    }
}
