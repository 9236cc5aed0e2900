/*
 * Collects the image paths the interface uses for three extension kinds: operator console,
 * webphone and mobile. Each kind has a category picture and four home-screen icons that follow one
 * file-name pattern: _ok for enabled, _disable for disabled, _error for disconnected and _plain
 * for plain. The operator console also has online and offline banner images.
 */
namespace VelneZa.GUI
{
    internal static class Pictures
    {
        public const string OperatorConsole = "DllResources/VelneZa/GUI/Content/chat_console.png";
        public const string OperatorConsoleHomeEnabledIcon = "DllResources/VelneZa/GUI/Content/chat_console_ok.png";
        public const string OperatorConsoleHomeDisabledIcon = "DllResources/VelneZa/GUI/Content/chat_console_disable.png";
        public const string OperatorConsoleHomeDisconnectedIcon = "DllResources/VelneZa/GUI/Content/chat_console_error.png";
        public const string OperatorConsoleHomePlainIcon = "DllResources/VelneZa/GUI/Content/chat_console_plain.png";
        /// <summary>
        /// Same file as the preview image of ImageType.BuiltIn, so changing one without the other
        /// makes them show different images.
        /// </summary>
        public const string OperatorOnline = "DllResources/VelneZa/GUI/Content/live_help_banner_v4_online.png";
        public const string OperatorOffline = "DllResources/VelneZa/GUI/Content/live_help_banner_v4_not_online.png";
        public const string Webphone = "DllResources/VelneZa/GUI/Content/extension_webphone.png";
        public const string WebphoneHomeEnabledIcon = "DllResources/VelneZa/GUI/Content/extension_webphone_ok.png";
        public const string WebphoneHomeDisabledIcon = "DllResources/VelneZa/GUI/Content/extension_webphone_disable.png";
        public const string WebphoneHomeDisconnectedIcon = "DllResources/VelneZa/GUI/Content/extension_webphone_error.png";
        public const string WebphoneHomePlainIcon = "DllResources/VelneZa/GUI/Content/extension_webphone_plain.png";
        public const string MobileCategoryIcon = "DllResources/VelneZa/GUI/Content/extension_android.png";
        public const string MobileHomeEnabledIcon = "DllResources/VelneZa/GUI/Content/extension_android_ok.png";
        public const string MobileHomeDisabledIcon = "DllResources/VelneZa/GUI/Content/extension_android_disable.png";
        public const string MobileHomeDisconnectedIcon = "DllResources/VelneZa/GUI/Content/extension_android_error.png";
        public const string MobileHomePlainIcon = "DllResources/VelneZa/GUI/Content/extension_android_plain.png";
    }
}
