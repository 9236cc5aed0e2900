/*
 * GUI service for call reporter configs, exposed over WCF as ISqlReporterGUIService, which is the
 * service type SqlReporterDetailsController is built on. AbstractSqlLoggerGUIService on
 * ReportDatabaseConfig does the storage and status work. This class supplies the texts, the guide
 * URL and the ID prefix.
 */
using OzDatabasePlugin.Config;
using GarmeNia.WCF;

namespace OzDatabasePlugin.GUI.Providers
{
    [WCFService(typeof(SqlReporterGUIService), typeof(ISqlReporterGUIService))]
    internal class SqlReporterGUIService : AbstractSqlLoggerGUIService<ReportDatabaseConfig>, ISqlReporterGUIService
    {
        public const string Type = "SQLReporter";
        public const string DisplayName = "Call reporter";
        public const string Description = "Keep track of your calls by storing the caller ID, the dialed number, the time and duration of the call, the call state and every useful information related to the call. You may also put call recording information into your call history database table, to make it easier to find and manage recorded conversations.";

        public override string GetDisplayName()
        {
            return DisplayName;
        }

        public override string GetLongDescription()
        {
            return Description;
        }

        public override string GetConfigGuideUrl()
        {
            return "http://www.pbx-guides.example/voip-how-to-setup-call-reporter-1414.html";
        }

        /// <summary>
        /// With this prefix, GetSkeleton proposes IDs such as SQLReporter1, taking the lowest
        /// number not already used.
        /// </summary>
        protected override string DefaultIDPrefix
        {
            get { return Type;}
        }
    }
}
