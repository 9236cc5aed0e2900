/*
 * Describes the API extension kind to the extension GUI: its names and descriptions, its icons,
 * its category and position, and a logger name for each instance. It is published as the WCF
 * service for IExtensionGUIService<APIExtensionConfig>, the service type both API extension
 * controllers are typed on. Its configs come from IAPIExtensionConfigStore. DetailsControllerName
 * ties it to APIExtensionDetailsController.
 */
using VeltaBex.ApiExtension;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using EltaTor;

namespace ZenvoNo.GUI.ApiExtension
{
    [GarmeNia.WCF.WCFService(typeof(ApiExtensionProvider), typeof(IExtensionGUIService<APIExtensionConfig>))]
    class ApiExtensionProvider : BaseExtensionProvider<IAPIExtensionConfigStore, APIExtensionConfig>
    {
        public override string DisplayName
        {
            get { return "API extension"; }
        }
        public override string ShortDescription
        {
            get { return "This extension can be used to accept a client connecting through the Ozeki Phone System XE API."; }
        }
        public override string LongDescription
        {
            get { return "This extension can be used to accept a client connecting through the Ozeki Phone System XE API. Using the API, you can build call assistants, call center clients, IVRs or any custom Voice or Messaging application."; }
        }
        public override string ConfigGuideURL
        {
            get { return "http://www.pbxvendor.example/-net-api-684.html"; }
        }

        public override string CategoryIcon
        {
            // CategoryIcon and the three state icons below all live in the same DllResources
            // folder.
            get { return "DllResources/ZenvoNo/GUI/ApiExtension/Content/api_extension.png"; }
        }
        public override string EnabledIcon
        {
            get { return "DllResources/ZenvoNo/GUI/ApiExtension/Content/api_extension_ok.png"; }
        }
        public override string DisabledIcon
        {
            get { return "DllResources/ZenvoNo/GUI/ApiExtension/Content/api_extension_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/ZenvoNo/GUI/ApiExtension/Content/api_extension_error.png"; }
        }

        protected override string DetailsControllerName
        {
            get { return APIExtensionDetailsController.ControllerName; }
        }

        public override string CategoryName
        {
            get { return "Standard Extensions"; }
        }

        /// <summary>
        /// Each instance gets its own logger: id "12" gives "Extension.ApiExtension.12".
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return "Extension.ApiExtension." + id;
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }

        /// <summary>
        /// TypeName names this extension kind; ExtensionType above only says that it is an
        /// extension.
        /// </summary>
        public override string TypeName
        {
            get { return "APIExtension"; }
        }

        public override int CategoryItemOrder
        {
            get { return 6; }
        }
    }
}
