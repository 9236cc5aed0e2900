/*
 * GUI service for database authenticator configs, exposed over WCF as ISqlAuthGUIService. All
 * storage and status logic comes from AbstractSqlLoggerGUIService on AuthDatabaseConfig. This
 * class only supplies the display name, the description, the guide URL and the "SQLAuthenticator"
 * ID prefix.
 */
using OzDatabasePlugin.Config;
using GarmeNia.WCF;

namespace OzDatabasePlugin.GUI.Providers
{
    [WCFService(typeof(SqlAuthGUIService), typeof(ISqlAuthGUIService))]
    internal class SqlAuthGUIService : AbstractSqlLoggerGUIService<AuthDatabaseConfig>, ISqlAuthGUIService
    {
        public const string Type = "SQLAuthenticator";
        public const string DisplayName = "Database authenticator";
        public const string Description = "Authenticate SIP extensions using a database table. When a VoIP phone, a softphone or a SIP client tries to connect to the PBX, this table will be queried to check if the SIP username and SIP password is valid. ";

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
            return "http://www.pbx-guides.example/voip-how-to-setup-database-authenticator-1417.html";
        }

        /// <summary>
        /// With this prefix, GetSkeleton proposes IDs such as SQLAuthenticator1, SQLAuthenticator2
        /// and so on.
        /// </summary>
        protected override string DefaultIDPrefix
        {
            get { return Type; }
        }
    }
}
