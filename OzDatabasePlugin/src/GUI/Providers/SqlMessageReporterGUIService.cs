/*
 * GUI service for message reporter configs, exposed over WCF as ISqlMessageReporterGUIService.
 * AbstractSqlLoggerGUIService on MessageReportDatabaseConfig provides storage and status. This
 * class supplies the display texts, the guide link and the ID prefix.
 */
using OzDatabasePlugin.Config;
using GarmeNia.WCF;

namespace OzDatabasePlugin.GUI.Providers
{
    [WCFService(typeof(SqlMessageReporterGUIService), typeof(ISqlMessageReporterGUIService))]
    internal class SqlMessageReporterGUIService : AbstractSqlLoggerGUIService<MessageReportDatabaseConfig>, ISqlMessageReporterGUIService
    {
        public const string Type = "SQLMessageReporter";
        public const string DisplayName = "Message reporter";
        public const string Description = "The message reporter lets you keep track of all SMS and E-mail messages sent or received by Ozeki Phone System XE. The SMS reporter stores the sender, receiver, message text, delivery status and every useful information related to the message.";
        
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
            return "#";
        }


        /// <summary>
        /// With this prefix, GetSkeleton proposes IDs such as SQLMessageReporter1, counting upward
        /// past IDs already in use.
        /// </summary>
        protected override string DefaultIDPrefix
        {
            get { return Type; }
        }
    }
}
