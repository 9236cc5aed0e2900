/*
 * GUI service for database logger configs, exposed over WCF as ISqlLoggerGUIService.
 * AbstractSqlLoggerGUIService on LoggerDatabaseConfig handles storage and status. This class
 * supplies the texts, the guide URL and the ID prefix.
 */
using OzDatabasePlugin.Config;
using GarmeNia.WCF;

namespace OzDatabasePlugin.GUI.Providers
{
    [WCFService(typeof(SqlLoggerGUIService), typeof(ISqlLoggerGUIService))]
    internal class SqlLoggerGUIService : AbstractSqlLoggerGUIService<LoggerDatabaseConfig>, ISqlLoggerGUIService
    {
        public const string Type = "SQLLogger";
        public const string DisplayName = "Database logger";
        public const string Description = "Log PBX events into your database to archive all PBX events for a long period and to make it easy to work with the information provided by the PBX.";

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
            return "http://www.pbx-guides.example/voip-how-to-setup-database-logger-1418.html";
        }

        /// <summary>
        /// With this prefix, GetSkeleton proposes IDs such as SQLLogger1 and moves to the next
        /// number when that ID is already taken.
        /// </summary>
        protected override string DefaultIDPrefix
        {
            get { return Type; }
        }
    }
}
