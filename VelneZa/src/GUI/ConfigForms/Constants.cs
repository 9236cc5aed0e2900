/*
 * Shared display text and logger-name builders that prefix an id, giving webphone and mobile
 * client loggers distinct names.
 */
namespace VelneZa.GUI.ConfigForms {
    static class Constants {
        public const string MobileDisplayName = "Mobile client";

        public static string GetLoggerName(string id) {
            return "OutsideLine.Webphone."+id;
        }

        public static string GetMobileLoggerName(string id) {
            return "OutsideLine.MobileClient."+id;
        }
    }
}
