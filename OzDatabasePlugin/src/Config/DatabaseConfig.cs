/*
 * Base settings record shared by every database task: the task it serves, the data source kind, a
 * connection string, character replacement rules, an enabled flag and an ID. The KnownType list
 * lets a data contract serializer accept each listed subclass where a DatabaseConfig is declared.
 * Both constructors give the instance an ID and an empty rule list, and Enabled starts false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config;
using GarmeNia.Database;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /*
     * Known type array
     */
    [KnownType(typeof(AuthDatabaseConfig))]
    [KnownType(typeof(LoggerDatabaseConfig))]
    [KnownType(typeof(GartatorDatabaseConfig))]
    [KnownType(typeof(ReportDatabaseConfig))]
    [KnownType(typeof(MessageReportDatabaseConfig))]
    [KnownType(typeof(SMSDatabaseConfig))]

    [ConfigKnownType(typeof(AuthDatabaseConfig))]
    [ConfigKnownType(typeof(LoggerDatabaseConfig))]
    [ConfigKnownType(typeof(GartatorDatabaseConfig))]
    [ConfigKnownType(typeof(ReportDatabaseConfig))]
    [ConfigKnownType(typeof(MessageReportDatabaseConfig))]
    [ConfigKnownType(typeof(SMSDatabaseConfig))]

    /**
     * DatabaseConfig
     * container for config variables needed to connect and use database solutions
     */
    [DataContract]
    public class DatabaseConfig : EventArgs, IBaseExtensionConfig
    {
        public DatabaseConfig()
        {
            // Guid.ToString() gives hex groups joined by hyphens, so the first eight characters
            // are all hex digits and always match the ID pattern below.
            ID = Guid.NewGuid().ToString().Substring(0, 8);

            this.SetDefaults();
        }

        public DatabaseConfig(string connectionString, DatabaseTask task, DataSourceType dataSource, string id = null)
        {
            this.ConnectionString = connectionString;
            this.Task = task;
            this.DataSource = dataSource;

            this.SetDefaults();

            // Only null triggers the random ID. An empty string is kept as the ID, and it then
            // fails the ID pattern.
            if (id == null)
            {
                ID = Guid.NewGuid().ToString().Substring(0, 8);
                return;
            }

            ID = id;
        }

        /// <summary>
        /// Runs in both constructors before any subclass body, so subclasses see a non-null list
        /// they may replace.
        /// </summary>
        private void SetDefaults()
        {
            this.CharReplaceRules = new List<string>();
        }

        [DataMember]
        [ConfigIgnoreField]
        public DatabaseTask Task { get; set; }

        /// <summary>
        /// Required never fails on a non-nullable enum, because an enum always holds some value.
        /// </summary>
        [Required]
        [DataMember]
        public DataSourceType DataSource { get; set; }

        [Required]
        [DataMember]
        public string ConnectionString { get; set; }

        [DataMember]
        public List<string> CharReplaceRules { get; set; }

        [DataMember]
        public bool Enabled { get; set; }
        /// <summary>
        /// One or more letters, digits, underscores or hyphens. For example, "SQLSMS" passes, while
        /// "SQL SMS" fails on the space.
        /// </summary>
        [DataMember]
        [RegularExpression(@"^[A-Za-z0-9_-]+$", ErrorMessage = "This connection name is not valid.")]
        public string ID { get; set; }
    }
}
