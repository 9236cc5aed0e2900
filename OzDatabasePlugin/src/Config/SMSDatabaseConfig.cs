/*
 * Holds the settings for the SMS API task. Its SQL texts poll outgoing messages and move each
 * through sending, sent, not sent, delivered and undelivered states, and others store incoming
 * messages and update their status. Alongside them sit a polling interval, a per-poll send limit,
 * a date format, and flags for sending and receiving. The default constructor fills all of these,
 * while the long constructor takes only four SQL texts, the interval and the enabled flag.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;

namespace OzDatabasePlugin.Config
{
    /**
     * DataBaseSMS
     * responsibility of passing necessary information to SMS
     */
    [DataContract]
    [ConfigClass]
    public class SMSDatabaseConfig : DatabaseConfig
    {
        public SMSDatabaseConfig()
        {
            Task = DatabaseTask.SmsApi;
            // Rows with a NULL status, or with whatever value stands in for $status, are selected.
            // The sent, not sent, delivered and undelivered updates below write fixed status
            // literals instead.
            OutSmsSqlPolling = "SELECT id, sender, receiver, msg FROM ozpbxmessageout where status IS NULL or status='$status'";
            OutSmsSqlSending = "UPDATE ozpbxmessageout SET status='$status', senttime='$senttime' WHERE id='$id'";
            OutSmsSqlSent = "UPDATE ozpbxmessageout SET status='sent', senttime='$senttime' WHERE id='$id'";
            OutSmsSqlNotSent = "UPDATE ozpbxmessageout SET status='notsent', errormsg='$reason' WHERE id='$id'";
            OutSmsSqlDelivered = "UPDATE ozpbxmessageout SET status='delivered' WHERE id='$id'";
            OutSmsSqlUnDelivered = "UPDATE ozpbxmessageout SET status='undelivered' WHERE id='$id'";
            InSmsSqlInsertQuery = "INSERT INTO ozpbxmessagein (sender, receiver, msg, senttime, receivedtime, extension) VALUES ('$originator','$recipient','$messagedata','$senttime','$receivedtime','$extensionname')";
            InSMSStatusUpdateSQLTemplate = "UPDATE ozpbxmessagein SET status='$status' WHERE ID = '$id'";

            // This is a .NET custom format: MM is the month, mm the minutes and HH a 24-hour hour.
            // It yields 19 characters in all.
            DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

            // Sending is on by default, while UseForReceiving keeps its false default.
            UseForSending = true;
            PollingInterval = 30;
            MaxMessageSendingPerPoll = 10;
            ID = "SQLSMS";
            // Replaces the empty list set by the base constructor. Each of the two entries pairs a
            // quote character, single then double, with two single quotes across a "->" separator.
            CharReplaceRules = new List<string> {"'->''", "\"->''"};
        }

        public SMSDatabaseConfig(
            string connectionString,
            DataSourceType dataSource,
            string outSmsUnsentQuerySQLTemplate,
            string outSmsStatusUpdateSQLTemplate,
            string inSmsInsertQuerySQLTemplate,
            string inSmsStatusUpdateSQLTemplate,
            int pollingInterval,
            bool enabled,
            string id = null
        )
            : base(connectionString, DatabaseTask.SmsApi, dataSource, id)
        {
            // The argument names differ from the properties: the unsent query becomes
            // OutSmsSqlPolling, and the status update becomes OutSmsSqlSending. The sent, not
            // sent, delivered and undelivered texts, DateTimeFormat and MaxMessageSendingPerPoll
            // are not set here. CharReplaceRules keeps the base's empty list.
            this.OutSmsSqlPolling = outSmsUnsentQuerySQLTemplate;
            this.OutSmsSqlSending = outSmsStatusUpdateSQLTemplate;
            this.InSmsSqlInsertQuery = inSmsInsertQuerySQLTemplate;
            this.InSMSStatusUpdateSQLTemplate = inSmsStatusUpdateSQLTemplate;
            this.PollingInterval = pollingInterval;
            this.Enabled = enabled;
            this.UseForSending = true;
        }

        [Required]
        [DataMember]
        public string OutSmsSqlPolling { get; set; }

        [DataMember]
        [Required]
        public string OutSmsSqlSending { get; set; }

        [Required]
        [DataMember]
        public string OutSmsSqlSent { get; set; }

        [Required]
        [DataMember]
        public string OutSmsSqlNotSent { get; set; }

        [Required]
        [DataMember]
        public string OutSmsSqlDelivered { get; set; }

        [Required]
        [DataMember]
        public string OutSmsSqlUnDelivered { get; set; }

        [DataMember]
        [Required]
        public string InSmsSqlInsertQuery { get; set; }

        [Required]
        [DataMember]
        public string InSMSStatusUpdateSQLTemplate { get; set; }

        /// <summary>
        /// Required never fails on an int, so an interval of 0 passes validation.
        /// </summary>
        [Required]
        [DataMember]
        public int PollingInterval { get; set; }

        [DataMember]
        public bool UseForSending { get; set; }

        [DataMember]
        public bool UseForReceiving { get; set; }

        [DataMember]
        public string DateTimeFormat { get; set; }

        [DataMember]
        public int MaxMessageSendingPerPoll { get; set; }

        public override bool Equals(object obj)
        {
            var config = obj as SMSDatabaseConfig;
            return config != null && config.ID == ID;
        }
    }
}
