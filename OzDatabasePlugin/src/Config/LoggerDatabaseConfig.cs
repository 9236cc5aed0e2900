/*
 * Holds the settings for the database logger task: the base connection fields plus one insert
 * template with time, thread, level, code, logger and message columns. The default constructor
 * fills that template and the fixed ID "SQLLogger". Equality compares IDs only.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /**
     * DatabaseLogger
     * Responsible for writing log information to database
     */
    [DataContract]
    [ConfigClass]
    public class LoggerDatabaseConfig : DatabaseConfig
    {
        public LoggerDatabaseConfig()
        {
            this.Task = DatabaseTask.Logger;
            this.LogSQLTemplate = "INSERT INTO ozpbxlog (Time, Thread, Level, Code, Logger, Message) VALUES ('$time', '$thread', '$level', '$code', '$logger', '$message')";
            ID = "SQLLogger";
        }

        /// <summary>
        /// LogSQLTemplate is not assigned here, so it stays null unless it is set afterwards.
        /// </summary>
        public LoggerDatabaseConfig(
            string connectionString,
            DataSourceType dataSource,
            string id = null
        )
            : base(connectionString, DatabaseTask.Logger, dataSource, id)
        {

        }

        [DataMember]
        [Required]
        public string LogSQLTemplate { get; set; }

        /// <summary>
        /// Same-ID instances of other DatabaseConfig subclasses fail the cast and compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var config = obj as LoggerDatabaseConfig;
            return config != null && config.ID == ID;
        }
    }
}
