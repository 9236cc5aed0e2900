/*
 * Records messaging activity in a database. The constructor resolves the queue and handler factory
 * and builds an insert and an update template. Start creates and activates the database handler.
 * Queue events then insert a row when a message first appears and update it on later events, both
 * keyed by the ID chosen in GetMessageId. Stop deactivates and discards the handler, so Connected
 * turns false and the report methods return early. A later Start builds a new handler and
 * subscribes again.
 */
using log4net;
using OzDatabasePlugin.Config;
using VeltaBex.MessageQueue;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using GarmeNia.ServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace OzDatabasePlugin.Tasks
{
	/// <summary>
	/// Writes a row for every new message and updates it on each later queue event for that
	/// message.
	/// </summary>
	class DbMessageReporter : ITask
    {
        private ILog logger;
        private MessageReportDatabaseConfig dbinfo;
        /// <summary>
        /// Taken only by Start and Stop; the report methods read databaseHandler without it.
        /// </summary>
        private object sync;

        /// <summary>
        /// Null until Start and again after Stop; Connected treats null as not connected.
        /// </summary>
        private IDatabaseHandler databaseHandler;
        private IDatabaseHandlerFactory databaseHandlerFactory;
        private IMessageQueueManager messageQueue;

        /// <summary>
        /// Both paths are passed to the handler factory in Start along with the connection info.
        /// </summary>
        private string backupFilename;
        private string errorFileName;

        private ParametrizedQueryTemplate insertQuery;
        private ParametrizedQueryTemplate updateQuery;

        /// <summary>
        /// Parameter names for the insert template. The value list in ReportMessageCreate is built
        /// in this same order, so any rename, addition or reordering here needs the matching change
        /// there.
        /// </summary>
        private List<string> availableInsertFields = new List<string>()
        {
            "id",
            "creationtime",
            "source",
            "sender",
            "recipient",
            "messagetype",
            "message",
            "destination",
            "status",
            "subject"
        };

        /// <summary>
        /// Parameter names for the update template, matched by position to the three values built
        /// in ReportMessageUpdate.
        /// </summary>
        private List<string> availableUpdateFields = new List<string>()
        {
            "id",
            "destination",
            "status"
        };

        /// <summary>
        /// No database connection is opened here; that waits for Start.
        /// </summary>
        public DbMessageReporter(MessageReportDatabaseConfig dbinfo)
        {
            this.dbinfo = dbinfo;
            this.databaseHandlerFactory = ServiceLocator.GetService<IDatabaseHandlerFactory>();
            this.messageQueue = ServiceLocator.GetService<IMessageQueueManager>();
			// ConnectionName reads dbinfo, so dbinfo must be assigned before this line.
			logger = LogManager.GetLogger("Extension.OzDatabasePlugin.Connection." + ConnectionName);
            sync = new object();
            // The connection ID keeps backup and error files apart per connection.
            backupFilename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), string.Format("MessageReportBackup-{0}.sql", dbinfo.ID));
            errorFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), string.Format("MessageReportError-{0}.sql", dbinfo.ID));

            // Templates are built once from the config, so later config changes do not reach an
            // existing reporter.
            insertQuery = new ParametrizedQueryTemplate(dbinfo.SQLMessageInsertTemplate, availableInsertFields, dbinfo.DataSource);
            updateQuery = new ParametrizedQueryTemplate(dbinfo.SQLMessageUpdateTemplate, availableUpdateFields, dbinfo.DataSource);

            // Subscribed in the constructor, so events arrive before Start; until then Connected
            // is false and they are dropped.
            messageQueue.IncomingMessage += ReportMessageCreate;
            messageQueue.MessageQueued += ReportMessageCreate;
            messageQueue.MessageDelivered += ReportMessageUpdate;
            messageQueue.MessageNotSent += ReportMessageUpdate;
            messageQueue.MessageSent += ReportMessageUpdate;
            messageQueue.MessageSending += ReportMessageSending;
        }

        private void ReportMessageSending(object sender, MessageEventArgs e)
        {
            // Messages sent without queueing have no row yet, so the first sending event inserts
            // one instead of updating.
            if (e.NotQueued)
                ReportMessageCreate(sender, e);
            else
                ReportMessageUpdate(sender, e);
        }

        private void ReportMessageCreate(object sender, MessageEventArgs msg)
        {
            if (!Connected)
                return;

            // A null result has already been logged by GetMessageId, so this method returns
            // without a further message.
            string messageId = GetMessageId(msg);
            if (messageId == null)
                return;

            // Stays empty when the message has no source or the source has no extension ID.
            string extensionId = "";
            if (msg.Message.Source != null && msg.Message.Source.ExtensionID != null)
                extensionId = msg.Message.Source.ExtensionID;

            // Only email messages carry a subject; every other type stores an empty string.
            string subject = "";
            if(msg.Message is EmailMessage)
            {
                subject = ((EmailMessage)msg.Message).Subject;
            }

            // Content of 400 characters or more is cut to 395 plus "...", e.g. 1000 characters
            // become 398.
            string messageContent = msg.Message.Content.Length >= 400 ? msg.Message.Content.Substring(0, 395) + "..." : msg.Message.Content;
            // Values follow availableInsertFields order; the creation time is local time when
            // reported.
            databaseHandler.AddNonQuery(insertQuery.GenerateParametrizedQuery(new List<object>()
            {
                messageId,
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                extensionId,
                msg.Message.Sender,
                msg.Message.Recipient,
                msg.Message.MessageType,
                messageContent,
                msg.Destination,
                msg.Status.ToString(),
                subject
            }));

            // Each event is flushed right away instead of being batched with later events.
            databaseHandler.ExecutePendingNonQueries();
        }

        private void ReportMessageUpdate(object sender, MessageEventArgs msg)
        {
            if (!Connected)
                return;

            // The ID must resolve the same way as at insert time, or the update will not match the
            // row the insert created.
            string messageId = GetMessageId(msg);
            if (messageId == null)
                return;
            // Values follow availableUpdateFields order: id, destination, status.
            databaseHandler.AddNonQuery(updateQuery.GenerateParametrizedQuery(new List<object>()
            {
               messageId,
               msg.Destination,
               msg.Status.ToString()
            }));

            databaseHandler.ExecutePendingNonQueries();
        }

        /// <summary>
        /// Picks the row key. Example: CallbackId "" and Message.ID "m1" gives "m1". If both are
        /// empty, a warning is logged and null is returned.
        /// </summary>
        private string GetMessageId(MessageEventArgs e)
        {
            if (e.Message == null)
            {
                logger.Warn("Failed to report queue event with empty message");
                return null;
            }

            // The callback ID wins over the message's own ID, so create and update rows must agree
            // on the same choice.
            string messageId = e.CallbackId;
            if (string.IsNullOrEmpty(messageId)) messageId = e.Message.ID;
            if (string.IsNullOrEmpty(messageId))
            {
                logger.Warn("Failed to report message with empty ID");
                return null;

            }

            return messageId;
        }

        /// <summary>
        /// False before the first Start, after Stop, and whenever the handler reports no
        /// connection.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (databaseHandler == null)
                    return false;
                return databaseHandler.Connected;
            }
        }

        /// <summary>
        /// Also names the logger built in the constructor.
        /// </summary>
        public string ConnectionName
        {
            get { return dbinfo.ID; }
        }

        /// <summary>
        /// The lock keeps concurrent Start and Stop calls from creating two handlers or nulling one
        /// mid-setup.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                // Repeated Start calls reuse the existing handler.
                if (databaseHandler == null)
                {
                    // Built from the config's data source and connection string, with this
                    // reporter's logger and file paths.
                    databaseHandler = databaseHandlerFactory.CreateDatabaseHandler(new DbConnectionInfo(dbinfo.DataSource, dbinfo.ConnectionString), logger, backupFilename, errorFileName);
                    databaseHandler.Activate();
                }
                // Removing first keeps a single subscription whether or not Stop ran before.
                messageQueue.IncomingMessage -= ReportMessageCreate;
                messageQueue.MessageQueued -= ReportMessageCreate;
                messageQueue.MessageDelivered -= ReportMessageUpdate;
                messageQueue.MessageNotSent -= ReportMessageUpdate;
                messageQueue.MessageSent -= ReportMessageUpdate;
                messageQueue.MessageSending -= ReportMessageSending;
                messageQueue.IncomingMessage += ReportMessageCreate;
                messageQueue.MessageQueued += ReportMessageCreate;
                messageQueue.MessageDelivered += ReportMessageUpdate;
                messageQueue.MessageNotSent += ReportMessageUpdate;
                messageQueue.MessageSent += ReportMessageUpdate;
                messageQueue.MessageSending += ReportMessageSending;
            }
        }


        /// <summary>
        /// Deactivating and nulling the handler makes Connected false, so an event already in
        /// flight is skipped instead of written.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                if (databaseHandler != null)
                {
                    databaseHandler.Deactivate();
                    databaseHandler = null;
                }
                // Unsubscribes even when no handler was created; a later Start subscribes
                // again.
                messageQueue.IncomingMessage -= ReportMessageCreate;
                messageQueue.MessageQueued -= ReportMessageCreate;
                messageQueue.MessageDelivered -= ReportMessageUpdate;
                messageQueue.MessageNotSent -= ReportMessageUpdate;
                messageQueue.MessageSent -= ReportMessageUpdate;
                messageQueue.MessageSending -= ReportMessageSending;
            }
        }
    }
}
