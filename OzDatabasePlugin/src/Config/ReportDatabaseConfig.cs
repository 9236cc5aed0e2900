/*
 * Holds the settings for the call reporter task: the base connection fields plus one insert
 * template for a call record. The record has start time, source, caller ID, dialed number,
 * destination, duration, call state and recording URL. Equality compares IDs only.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /**
     * CallReporter
     * responsibility of passing necessary information to database reporter
     */
    [DataContract]
    [ConfigClass]
    public class ReportDatabaseConfig : DatabaseConfig
    {
        /// <summary>
        /// Base construction runs first and sets a random ID and an empty rule list. This
        /// constructor then overwrites the ID with "SQLReporter" and leaves Enabled false.
        /// </summary>
        public ReportDatabaseConfig()
        {
            this.Task = DatabaseTask.Reporter;
            this.SQLTemplate = "INSERT INTO ozpbxcalls (starttime, source, callerid, dialed, destination, duration, callstate, recordurl) VALUES ('$starttime', '$source', '$callerid', '$dialed', '$destination', '$duration', '$callstate', '$recordurl')";
            ID = "SQLReporter";
        }

        /// <summary>
        /// SQLTemplate is not assigned here and stays null.
        /// </summary>
        public ReportDatabaseConfig(
            string connectionString,
            DataSourceType dataSource,
            string id = null
        )
            : base(connectionString, DatabaseTask.Reporter, dataSource, id)
        {

        }

        [DataMember]
        [Required]
        public string SQLTemplate { get; set; }

        public override bool Equals(object obj)
        {
            var config = obj as ReportDatabaseConfig;
            return config != null && config.ID == ID;
        }
    }
}
