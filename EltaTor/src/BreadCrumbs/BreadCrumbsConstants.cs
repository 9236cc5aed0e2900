/*
 * Shared breadcrumb label strings. Sitemap links nodes by exact, case-sensitive name comparison,
 * so a label must match character for character wherever it is used as a parent or current name.
 */
namespace EltaTor.BreadCrumbs
{
    public class BreadCrumbsConstants
    {
        public const string InstallNewExtension = "Install new extension";

        public const string Extensions = "Extensions";

        public const string Home = "Home";

        /// <summary>
        /// Starts with a colon and a space, so it reads as a suffix joined to another label rather
        /// than a standalone name.
        /// </summary>
        public const string InstallNew = ": Install new";

        public const string InstallNewOutsideLine = "Install new outside line";

        public const string OutsideLines = "Outside lines";

        public const string InstallNewSqlApi = "Install new SQL API";

        public const string SqlApi = "SQL API";

        public const string InstallNewUser = "Install new user";

        public const string Users = "Users";

        public const string DialPlan = "Dial plan";

        public const string AddDialPlanRule = "Add dial plan rule";

        public const string CallRecording = "Call recording";
    }
}
