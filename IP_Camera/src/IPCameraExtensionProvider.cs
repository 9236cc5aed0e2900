/*
 * Presents the CCTV camera extension to the admin GUI through fixed names, descriptions, icons and
 * category placement, and reports each configured extension's status. The status comes from two
 * sources: the stored config from the inherited configStore, and the live extension object that
 * the shared extension container holds under the same ID. The same container also routes the GUI's
 * camera requests (pan/tilt moves, home position, attribute reads) to the running extension that
 * matches the ID. Each of those requests forwards the call ID unchanged, so the extension decides
 * which call's camera it acts on.
 */
using Ozeki.VoIP.PBX.Services;
using GarmeNia;
using VeltaBex.GUI.Extension;
using GarmeNia.Settings;
using GarmeNia.WCF;
using EltaTor;
using GarmeNia.ServiceLocator;
using Ozeki.Media.VideoProcessing;

namespace IP_Camera
{
    /// <summary>
    /// The same object serves the extension list and the camera GUI service that the controllers
    /// call over WCF.
    /// </summary>
    [WCFService(typeof(IPCameraExtensionProvider), typeof(IIPCameraGUIService))]
    class IPCameraExtensionProvider : BaseExtensionProvider<IBaseCollectionConfigStore<IPCameraConfig>, IPCameraConfig>, IIPCameraGUIService
    {
        /// <summary>
        /// Looked up once in the constructor and used by the status check and by every GUI service
        /// method to find the running extension by ID.
        /// </summary>
        private IExtensionContainer extensionContainer;

        public override string DisplayName
        {
            get { return "CCTV Camera"; }
        }

        public override string ShortDescription
        {
            get { return "CCTV Camera extension is able to call and reach CCTV and IP Cameras, and also provides the opportunity to manage the displayed image, use motion detection, define GartaTor scripts to be executed in the case of motion alarm etc."; }
        }

        public override string LongDescription
        {
            get { return "CCTV Camera extension is able to call and reach CCTV and IP Cameras, and also provides the opportunity to manage the displayed image, use motion detection, define GartaTor scripts to be executed in the case of motion alarm etc."; }
        }

        public override string ConfigGuideURL
        {
            get { return "http://www.vendor.example"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/IP_Camera/GUI/Content/camera_extension_icon.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/IP_Camera/GUI/Content/camera_extension_icon_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/IP_Camera/GUI/Content/camera_extension_icon_inactive.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/IP_Camera/GUI/Content/camera_extension_icon_error.png"; }
        }

        public IPCameraExtensionProvider()
        {
            // The container is looked up at construction time, so it has to be registered with the
            // service locator before this provider is created.
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
        }

        public override string GetLoggerName(string id)
        {
            // The extension ID is appended as is, for example ID "101" gives the logger name
            // "Extension.CCTVCamera.101".
            return "Extension.CCTVCamera." + id;
        }      

        public override EltaTor.ExtensionType ExtensionType
        {
            get { return EltaTor.ExtensionType.Extension; }
        }

        public override string TypeName
        {
            get { return "CCTV Camera"; }
        }

        protected override string DetailsControllerName
        {
            get { return IPCameraDetailsController.Name; }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        public override int CategoryItemOrder
        {
            get { return 4; }
        }

        public override int CategoryOrder
        {
            get { return 0; }
        }

        /// <summary>
        /// Status rules: no config is an error; disabled is a warning; enabled but not running or
        /// not reached shows as disconnected; running and reached shows as enabled.
        /// </summary>
        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            // A null result means no config is stored under this ID, which is the only case that
            // reports NotFound.
            var config = configStore.Get(id);
            if (config == null)
                return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, StatusNotFound);

            // The extension is missing or of another type until the container has it running, so
            // null is checked here.
            var extension = extensionContainer.GetExtension(id) as IPCameraExtension;
            // Both conditions are needed for this branch, so a running extension whose config is
            // disabled falls through to the last else and reports the disabled warning.
            if (extension != null && config.Enabled)
            {
                // An unreached camera gets the same Disabled/StatusDisconnected result as an
                // enabled extension that is not running, so the GUI cannot tell the two cases
                // apart.
                if (!extension.IsExtensionReached)
                    return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisconnected);

                return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, StatusEnabled);
            }
            else if(config.Enabled)
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, StatusDisconnected);
            else
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Warning, StatusDisabled);
        }

        #region IIPCameraGUIService Members

        /// <summary>
        /// Each PTZ and attribute call does nothing (or returns null) when no running camera
        /// extension has this ID, so the GUI actions are ignored for stopped extensions.
        /// </summary>
        public void MoveCamera(string extensionId, string callId, Ozeki.Media.IPCamera.PTZ.MoveDirection direction)
        {
            // The lookup uses the extension ID, not the call ID, so a stopped extension makes the
            // request a no-op even while its call exists.
            var ext = extensionContainer.GetExtension(extensionId) as IPCameraExtension;
            if (ext == null)
                return;

            ext.MoveCamera(callId, direction);
        }

        public CameraAttributes GetCameraAttributes(string extensionId, string callId)
        {
            var ext = extensionContainer.GetExtension(extensionId) as IPCameraExtension;
            if (ext == null)
                return null;

            // The extension's result is passed back unchanged, and the controller wraps it in a
            // JSON "data" field.
            return ext.GetAttributes(callId);
        }

        public void SetHomePosition(string extensionId, string callId)
        {
            var ext = extensionContainer.GetExtension(extensionId) as IPCameraExtension;
            if (ext == null)
                return;

            ext.SetHomePosition(callId);
        }

        public void GoToHomePosition(string extensionId, string callId)
        {
            var ext = extensionContainer.GetExtension(extensionId) as IPCameraExtension;
            if (ext == null)
                return;

            ext.GoToHomePosition(callId);
        }

        #endregion
    }
}
