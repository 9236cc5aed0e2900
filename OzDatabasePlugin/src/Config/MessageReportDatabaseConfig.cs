/*
 * Holds the settings for the message reporter task: one template that inserts a message row and
 * one that updates its destination and status. The insert writes an id column, and the update
 * selects rows by that id. If ids repeat in the table, one update changes every matching row.
 * Equality compares IDs only.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /**
     * MessageReporter
     * responsibility of passing necessary information to database message reporter
     */
    [DataContract]
    [ConfigClass]
    public class MessageReportDatabaseConfig : DatabaseConfig
    {
        public MessageReportDatabaseConfig()
        {
            this.Task = DatabaseTask.MessageReporter;
            this.SQLMessageInsertTemplate = "INSERT INTO ozpbxmessages (creationtime, id, source, sender, recipient, messagetype, message, destination, status, subject) VALUES ('$creationtime', '$id', '$source', '$sender', '$recipient', '$messagetype', '$message', '$destination', '$status', '$subject')";
            this.SQLMessageUpdateTemplate = "UPDATE ozpbxmessages SET destination='$destination', status='$status' WHERE id='$id'";
            ID = "SQLMessageReporter";
        }

        /// <summary>
        /// Both templates stay null here. The ID comes from the argument or, when that is null,
        /// from the base's random eight-character value.
        /// </summary>
        public MessageReportDatabaseConfig(
            string connectionString,
            DataSourceType dataSource,
            string id = null
        )
            : base(connectionString, DatabaseTask.MessageReporter, dataSource, id)
        {

        }

        [DataMember]
        [Required]
        public string SQLMessageInsertTemplate { get; set; }

        [DataMember]
        [Required]
        public string SQLMessageUpdateTemplate { get; set; }

        /// <summary>
        /// Equality is decided by type and ID alone. Two configs pointing at different databases
        /// but sharing an ID are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var config = obj as MessageReportDatabaseConfig;
            return config != null && config.ID == ID;
        }
    }
}
