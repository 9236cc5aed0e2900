/*
 * Carries the settings for the gartator API task: a polling interval, a cap on simultaneous calls,
 * and five SQL texts for outgoing and incoming calls. With the defaults, outgoing rows with Status
 * 'call' are selected, their script text is fetched by script id, and the outcome is written back
 * to the row by id. Incoming calls read all scripts and insert one row per call. Equality compares
 * IDs only.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /**
     * DatabaseGartator
     * Object for storing gartator config information
     */
    [DataContract]
    [ConfigClass]
    public class GartatorDatabaseConfig : DatabaseConfig
    {
        /**
         * Constructor used to populate default values
         */
        public GartatorDatabaseConfig()
        {
            Task = DatabaseTask.GartatorApi;
            ID = "SQLGartaTor";
            // No unit is stated here. Required on an int never fails, so 0 or a negative value
            // still passes validation.
            PollingInterval = 60;
            MaxSimultaneousCalls = 10;
            // These strings are stored exactly as written; this class fills in none of the $
            // tokens.
            OutgoingCallQuery = "SELECT id, dialednumber, scriptid FROM ozmlout WHERE Status='call'";
            OutgoingCallUpdateQuery = "UPDATE ozmlout SET starttime='$starttime', status='$status', duration='$duration', recordUrl='$recordurl' WHERE id='$id'";
            OutgoingCallScriptQuery = "SELECT gartator FROM ozmlscripts WHERE scriptid='$id'";
            IncomingCallScriptQuery = "SELECT scriptid,gartator FROM ozmlscripts";
            IncomingCallUpdateQuery =
                "INSERT INTO ozmlin (starttime, callerid, scriptid, duration, status, recordurl) VALUES ('$starttime', '$callerid', '$scriptid', '$duration', '$status', '$recordurl')";
        }

        /// <summary>
        /// Only the base fields are set. The interval, call cap and all five SQL properties keep
        /// their type defaults, 0 and null.
        /// </summary>
        public GartatorDatabaseConfig(string connectionString, DataSourceType dataSource, string id = null)
            : base(connectionString, DatabaseTask.GartatorApi, dataSource, id)
        {

        }

        [DataMember]
        [Required]
        public int PollingInterval { get; set; }

        [DataMember]
        [Required]
        public int MaxSimultaneousCalls { get; set; }

        [DataMember]
        [Required]
        public string OutgoingCallQuery { get; set; }

        [DataMember]
        [Required]
        public string OutgoingCallUpdateQuery { get; set; }

        [DataMember]
        [Required]
        public string OutgoingCallScriptQuery { get; set; }

        [DataMember]
        [Required]
        public string IncomingCallScriptQuery { get; set; }

        [DataMember]
        [Required]
        public string IncomingCallUpdateQuery { get; set; }

        /// <summary>
        /// A config of any other subclass is never equal, even when it has the same ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            var config = obj as GartatorDatabaseConfig;
            return config != null && config.ID == ID;
        }
    }
}
