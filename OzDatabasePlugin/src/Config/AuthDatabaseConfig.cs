/*
 * Holds the settings for the database authenticator task. It adds two SQL texts to the base
 * connection fields: one reads a user's auth name and password by user name, and one lists every
 * user name. The parameterless constructor fills working defaults, and equality compares IDs only.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /**
     * Authenticator
     * responsibility of passing necessary information to authenticator
     */
    [DataContract]
    [ConfigClass]
    public class AuthDatabaseConfig : DatabaseConfig
    {
        /// <summary>
        /// The base constructor runs first and assigns a random eight-character ID. This one then
        /// replaces it with the fixed "SQLAuthenticator", so every default-built instance shares
        /// one ID and compares equal to the others.
        /// </summary>
        public AuthDatabaseConfig()
        {
            this.Task = DatabaseTask.Authenticator;
            this.AuthSQLTemplate = "SELECT authname,password FROM ozpbxusers WHERE username='$username'";
            this.UsersSQLTemplate = "SELECT username FROM ozpbxusers";
            ID = "SQLAuthenticator";
        }

        /// <summary>
        /// The id goes to the base constructor, where null produces a random eight-character ID.
        /// </summary>
        public AuthDatabaseConfig(string connectionString, DataSourceType dataSource, string authSQLTemplate, bool enabled, string id = null)
            : base(connectionString, DatabaseTask.Authenticator, dataSource, id)
        {
            this.AuthSQLTemplate = authSQLTemplate;
            this.Enabled = enabled;
        }

        [DataMember]
        [Required]
        public string AuthSQLTemplate { get; set; }

        [DataMember]
        [Required]
        public string UsersSQLTemplate { get; set; }

        /// <summary>
        /// Any AuthDatabaseConfig with the same ID is equal, even if its connection or queries
        /// differ. Strings are compared ordinally, and two null IDs match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var config = obj as AuthDatabaseConfig;
            return config != null && config.ID == ID;
        }
    }
}
