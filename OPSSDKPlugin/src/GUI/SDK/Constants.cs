/*
 * Shared display name, information text and image paths for the SDK pages and menu. DisplayName
 * labels the menu item. CategoryIcon is the details page's base image, and HomeDisabledIcon
 * replaces it when the SDK is disabled. ClientsIcon and DocIcon mark the manage links.
 */
namespace OPSSDKPlugin.GUI.SDK
{
    class Constants
    {
        public const string DisplayName = ".NET API";
        /// <summary>
        /// SdkDetailsController.InformationText returns this sentence.
        /// </summary>
        public const string Information = "Larkfield Phone System XE can be used to build automated telephone solutions with the client SDK software component. ";

        public const string ConfigGuideURL = "http://www.larkfield.example/-net-api-684.html";

        /// <summary>
        /// These paths have no leading slash, unlike the /Content images that SdkDetailsController
        /// uses.
        /// </summary>
        public const string CategoryIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk.png";
        public const string HomeEnabledIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk_ok.png";
        public const string HomeDisabledIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk_disable.png";
        public const string HomeDisconnectedIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk_error.png";
        public const string HomePlainIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk_plain.png";
        public const string ClientsIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk_clients.png";
        public const string DocIcon = "DllResources/OPSSDKPlugin/GUI/SDK/Content/sdk_online_doc.png";
    }
}
