/*
 * Holds the display text, the icon resource paths and the logger name for the HTTP API's GUI
 * pages. Every value is a compile-time constant except the logger name, which a static method
 * returns.
 */
using GarmeNia;
using log4net;
namespace DradaRia.GUI
{
    class Constants
    {
        public const string DisplayName = "HTTP API";
        public const string Information = "The HTTP API allows you to get information from the PBX in real time and to control calls with HTTP requests.";
        public const string CategoryIcon = "DllResources/DradaRia/GUI/Content/http_api.png";
        public const string HomeEnabledIcon = "DllResources/DradaRia/GUI/Content/http_api_ok.png";
        public const string HomeDisabledIcon = "DllResources/DradaRia/GUI/Content/http_api_disable.png";
        public const string HomeDisconnectedIcon = "DllResources/DradaRia/GUI/Content/http_api_error.png";
        public const string HomePlainIcon = "DllResources/DradaRia/GUI/Content/http_api_plain.png";
        public const string SubscribersIcon = "DllResources/DradaRia/GUI/Content/http_api_subscribers.png";
        public const string TestIcon = "DllResources/DradaRia/GUI/Content/http_api_test.png";
        public const string DocIcon = "DllResources/DradaRia/GUI/Content/http_api_online_doc.png";

        /// <summary>
        /// Returns the same "DradaRia" logger name that the server, the handlers and the config
        /// store pass to log4net, so GUI log lines go to that logger.
        /// </summary>
        public static string GetLoggerName()
        {
            return "DradaRia";
        }
    }
}
