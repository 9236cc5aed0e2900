/*
 * Describes this extension type to the GUI: display texts, icons, category, logger name and a live
 * status. The status comes from the injected config store and the running extension container. The
 * attribute pairs this provider with IExtensionGUIService<GartaTorExtensionConfig>, the service
 * type that both controllers take as a generic argument.
 */
using System.ComponentModel.Composition;
using Ozeki.VoIP.PBX.Extensions;
using BeltaLix.GUI;
using VeltaBex.Config.GartatorExtension;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using GarmeNia.Settings;
using GarmeNia.WCF;
using EltaTor;


namespace BeltaLix.GUI
{
    [WCFService(typeof (IVRExtensionProvider), typeof (IExtensionGUIService<GartaTorExtensionConfig>))]
    class IVRExtensionProvider : BaseExtensionProvider<IGartaTorExtensionConfigStore, GartaTorExtensionConfig>
    {
        public override string DisplayName
        {
            get { return "IVR extension"; }
        }

        public override string ShortDescription
        {
            get { return "Setup an IVR extension and serve calls automatically by writing an XML script."; }
        }

        public override string LongDescription
        {
            get { return "This extension can be used to control incoming calls by an GartaTor script. When this extension receives a call, the given GartaTor will be executed which operates on the actual call."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.pbx-docs.example/ivr-extension-guide.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/BeltaLix/GUI/Content/extension_ivr.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/BeltaLix/GUI/Content/extension_ivr_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/BeltaLix/GUI/Content/extension_ivr_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/BeltaLix/GUI/Content/extension_ivr_error.png"; }
        }

        protected override string DetailsControllerName
        {
            get { return IVRExtensionDetailsController.ControllerName;  }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        public override string GetLoggerName(string id)
        {
            // This must build the same name that IVRExtension gives its logger, so the GUI finds
            // that extension's log entries; for example, id "ivr1" gives
            // "Extension.IvrExtension.ivr1".
            return "Extension.IvrExtension." + id;
        }

        public override ExtensionType ExtensionType
        {
            get {
                return ExtensionType.Extension; 
            }
        }

        public override string TypeName
        {
            // Matches the Type string reported by IVRExtension.
            get { return "IvrExtension"; }
        }

        /// <summary>
        /// There are four outcomes. With no stored config, the status is NotFound. If the config
        /// exists and the container holds an IVRExtension, the status is Enabled or Disconnected,
        /// depending on that instance's last syntax check. If the config exists but nothing is
        /// running, or the running object is another type, the status is Disabled.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var config = configStore.Get(id);
            if (config == null)
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);

            var extension = extensionContainer.GetExtension(id) as IVRExtension;
            if (extension != null) 
            {
                // IsValidGartaTor reflects the config as of the last Modify call, not the current
                // store contents.
                return extension.IsValidGartaTor ?
                    new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, "Ready for calls")
                    : new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, "Invalid GartaTor syntax");
            }
            
            return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisabled);
        }

        public override int CategoryItemOrder
        {
            get { return 5; }
        }
    }
}
