/*
 * Bridges a database table of SMS messages and the message queue manager. A timer polls the
 * database for rows whose status is "SEND", turns each row into a message, and hands it to the
 * message queue manager. It records each status step ("sending", "notsent", "sent", "delivered",
 * "undelivered") by running the configured parametrized SQL templates. Messages arriving through
 * OnMessageReceived are pushed onto an action queue that a single background worker drains, so
 * those database writes run one at a time in arrival order. Start and Stop, serialized by the sync
 * lock, create and tear down the handler, timer and worker; a null databaseHandler marks the
 * stopped state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Timers;
using Ozeki.VoIP;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.Log;
using VeltaBex.Message;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using GarmeNia.ServiceLocator;
using log4net;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.Message.SMS;
using Timer = System.Timers.Timer;

namespace OzDatabasePlugin.Tasks
{
    class DbSmsApi : MessageSourceQueueHandler, VeltaBex.IOutsideLine, ITask
    {
        private readonly ILog logger;
        private IDatabaseHandler databaseHandler;
        private readonly IDatabaseHandlerFactory databaseHandlerFactory;
        private readonly IMessageQueueManager messageManager;
        private readonly IExtensionContainer extensionContainer;

        /// <summary>
        /// Interval is PollingInterval seconds converted to milliseconds, so a setting of 5 gives
        /// 5000 ms. PollDatabase stops the timer while it works, so polls never overlap.
        /// </summary>
        private readonly Timer pollTimer;

        private readonly SMSDatabaseConfig config;

        private Thread worker;
        /// <summary>
        /// Producer-consumer plumbing: AddAction enqueues an action and sets threadController, and
        /// the worker thread waits on threadController and drains actionqueue.
        /// </summary>
        private ManualResetEventSlim threadController;
        private ConcurrentQueue<Action> actionqueue;

        private ParametrizedQueryTemplate unsentQueryTemplate;
        private ParametrizedQueryTemplate sendingQueryTemplate;
        private ParametrizedQueryTemplate sentQueryTemplate;
        private ParametrizedQueryTemplate notSentQueryTemplate;
        private ParametrizedQueryTemplate deliveredQueryTemplate;
        private ParametrizedQueryTemplate undeliveredQueryTemplate;
        private ParametrizedQueryTemplate incomingQueryTemplate;

        /// <summary>
        /// buildQuery adds its values in this same order, one value per name (17 names). Reordering
        /// this list without reordering buildQuery's list would bind values to the wrong fields.
        /// </summary>
        private readonly List<string> smsMessageQueryFields = new List<string>()
        {
            "senttime", "messageid", "receivedtime", "utcsenttime", "utcreceivedtime", "sender", "receiver", "now", "originator", "recipient", "messagetype", "extensionname", "callbackid", "currentdatetime", "currentdate", "currenttime", "messagedata"
        };

        /// <summary>
        /// Appended after the message fields; buildQuery adds matching values only when both id and
        /// status are non-null.
        /// </summary>
        private readonly List<string> smsUpdateQueryFields = new List<string>()
        {
            "id", "status"
        };

        /// <summary>
        /// Appended last, only for the not-sent template; it matches the reason value that
        /// buildQuery adds when reason is non-null.
        /// </summary>
        private readonly List<string> smsNotSentQueryFields = new List<string>()
        {
            "reason"
        };

        /// <summary>
        /// The polling template's single field; PollDatabase always fills it with "SEND".
        /// </summary>
        private readonly List<string> smsPollingQueryFields = new List<string>()
        {
            "status"
        };

        private object sync;
        private bool isprocessing;

        /// <summary>
        /// config must be assigned before the logger is created, because ConnectionName reads
        /// config.ID. Each template gets the field names its values will follow. The not-sent
        /// template gets 17 + 2 + 1 = 20 names, the sent, delivered and undelivered templates 19,
        /// the incoming template 17, and the polling template 1.
        /// </summary>
        public DbSmsApi(SMSDatabaseConfig config) : base(config.ID)
        {
            messageManager = ServiceLocator.GetService<IMessageQueueManager>();
            databaseHandlerFactory = ServiceLocator.GetService<IDatabaseHandlerFactory>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            this.config = config;
            logger = LogManager.GetLogger("Extension.OzDatabasePlugin.Connection." + ConnectionName);
            LineId = config.ID;
            sync = new object();
            
            unsentQueryTemplate = new ParametrizedQueryTemplate(config.OutSmsSqlPolling, smsPollingQueryFields, config.DataSource);
            sendingQueryTemplate = new ParametrizedQueryTemplate(config.OutSmsSqlSending, smsMessageQueryFields.Concat(smsUpdateQueryFields).ToList(), config.DataSource);
            sentQueryTemplate = new ParametrizedQueryTemplate(config.OutSmsSqlSent, smsMessageQueryFields.Concat(smsUpdateQueryFields).ToList(), config.DataSource);
            notSentQueryTemplate = new ParametrizedQueryTemplate(config.OutSmsSqlNotSent, smsMessageQueryFields.Concat(smsUpdateQueryFields).ToList().Concat(smsNotSentQueryFields).ToList(), config.DataSource);
            deliveredQueryTemplate = new ParametrizedQueryTemplate(config.OutSmsSqlDelivered, smsMessageQueryFields.Concat(smsUpdateQueryFields).ToList(), config.DataSource);
            undeliveredQueryTemplate = new ParametrizedQueryTemplate(config.OutSmsSqlUnDelivered, smsMessageQueryFields.Concat(smsUpdateQueryFields).ToList(), config.DataSource);
            incomingQueryTemplate = new ParametrizedQueryTemplate(config.InSmsSqlInsertQuery, smsMessageQueryFields, config.DataSource);

            LineId = config.ID;

            pollTimer = new Timer(config.PollingInterval * 1000);
            pollTimer.Elapsed += PollDatabase;
            threadController = new ManualResetEventSlim(false);
            actionqueue = new ConcurrentQueue<Action>();
        }

        /// <summary>
        /// Does nothing if already started, since a non-null databaseHandler means running.
        /// Registers the extension, activates the database connection, then starts polling and the
        /// single consumer thread.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (databaseHandler == null)
                {
                    extensionContainer.TryAddExtension(this);
                    databaseHandler = databaseHandlerFactory.CreateDatabaseHandler(
                        new DbConnectionInfo(config.DataSource, config.ConnectionString), logger);
                    databaseHandler.Activate();

                    pollTimer.Start();

                    isprocessing = true;
                    worker = new Thread(ProcessActionQueue) { IsBackground = true };  // only one consumer
                    worker.Start();
                }
            }
        }

        /// <summary>
        /// Does nothing if already stopped. Clearing isprocessing before Set makes the woken worker
        /// see the flag and leave its loop. Join waits for it to finish. Only then is
        /// databaseHandler cleared, so a running action still sees a handler.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                if (databaseHandler != null)
                {
                    extensionContainer.TryRemoveExtension(this);
                    databaseHandler.Deactivate();

                    pollTimer.Stop();

                    isprocessing = false;   // saafely exit from queue loop 
                    threadController.Set();
                    worker.Join();
                    databaseHandler = null;
                }
            }
        }

        public IEnumerable<string> GetPhoneNumbers()
        {
            return null;
        }

        /// <summary>
        /// The message is captured by the closure and processed later on the worker thread, not on
        /// the caller's thread.
        /// </summary>
        public override void OnMessageReceived(Message message)
        {
            // Message processing in action queue

            AddAction(delegate
            {
                InternalSendmessage(message);
            });
        }

        #region consumer producer

        /// <summary>
        /// Enqueue comes before Set, so whenever the worker wakes, the action is already visible to
        /// its drain loop.
        /// </summary>
        private void AddAction(Action action)
        {
            actionqueue.Enqueue(action);
            threadController.Set();
        }

        /// <summary>
        /// Drains every queued action, then blocks until the next Set. If Set fires between Wait
        /// returning and Reset, nothing is lost: the action was enqueued before Set, and the next
        /// pass drains it.
        /// </summary>
        private void ProcessActionQueue()
        {
            while (isprocessing)
            {
                while (!actionqueue.IsEmpty)
                {
                    Action action;
                    if (actionqueue.TryDequeue(out action))
                        action();
                }

                if (isprocessing)
                {   // if producer set return to frame execution else wait until 
                    threadController.Wait();
                    threadController.Reset();
                }
            }
        }

        #endregion


        #region sqlapi methods

        /// <summary>
        /// Dispatches on runtime type: SubmitMessage goes to the sent/notsent update, ReportMessage
        /// to the delivered/undelivered update, and any other message is inserted as incoming.
        /// Exceptions are logged and swallowed, so one failing message does not end the worker
        /// thread.
        /// </summary>
        private void InternalSendmessage(Message message)
        {
            try
            {
                var subMsg = message as SubmitMessage;
                if (subMsg != null)
                {
                    HandleSmsSubmitNotification(subMsg);
                }
                else
                {
                    var reportMsg = message as ReportMessage;
                    if (reportMsg != null)
                    {
                        HandleSmsDeliveryReport(reportMsg);
                    }
                    else
                    {
                        HandleIncomingSMS(message);
                    }
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnCannotInsertOrUpdateSms,ex.Message);
            }
        }

        /// <summary>
        /// Builds 17 values in smsMessageQueryFields order from one captured time, then appends id
        /// and status when both are given, then reason when given. For example, a failed submit
        /// passes reason "" and yields 20 values, matching the not-sent template's 20 names.
        /// Incoming messages pass null id and status and yield 17. currentdate and currenttime use
        /// fixed formats; the other timestamps use config.DateTimeFormat. callbackid comes from a
        /// ReportMessage's CallbackId, otherwise from the message ID.
        /// </summary>
        private ParametrizedQuery buildQuery(ParametrizedQueryTemplate queryTemplate, string id,
            string status, Message msg, string reason = null)
        {
            var report = msg as ReportMessage;
            var callbackid = report != null ? report.CallbackId : msg.ID;
            var now = DateTime.Now;
            List<object> parameters = new List<object>()
            {
                now.ToString(config.DateTimeFormat),   // senttime
                msg.ID,   // messageid
                now.ToString(config.DateTimeFormat),   // receivedtime
                now.ToUniversalTime().ToString(config.DateTimeFormat),   // utcsenttime
                now.ToUniversalTime().ToString(config.DateTimeFormat),   // utcreceivedtime
                msg.Sender,    // sender
                msg.Recipient, // receiver
                now.ToString(config.DateTimeFormat),   // now
                msg.Source.ExtensionID,    //originator
                msg.Recipient, // recipient
                msg.MessageType,   // messagetype
                msg.Source.ExtensionID,    //extensionname
                callbackid,    // callbackid
                now.ToString(config.DateTimeFormat),   // currentdatetime
                now.ToString("yyyy-MM-dd"),    // currentdate
                now.ToString("HH:mm:ss"),  // currenttime
                msg.Content //messagedata
            };
            if (status != null && id != null)
            {
                parameters.Add(id);
                parameters.Add(status);
            }
            if (reason != null)
            {
                parameters.Add(reason);
            }
            return queryTemplate.GenerateParametrizedQuery(parameters);
        }
        /// <summary>
        /// Runs on the timer thread. The timer is stopped on entry and restarted on every exit
        /// path. If the database is disconnected, this poll is skipped.
        /// </summary>
        private void PollDatabase(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            pollTimer.Stop();
            if (!databaseHandler.Connected)
            {
                pollTimer.Start();
                return;
            }
            ILogEx.LogWithCode(logger, LogCodes.DebugPollingDbUnsentMessage);
            List<Envelope> msgQueue = new List<Envelope>();
            try
            {
                // Column 0 must be an integer row id; columns 1 to 3 are read as strings for the
                // envelope.
                using (DbDataReader messagesReader = databaseHandler.GetQueryReader(unsentQueryTemplate.GenerateParametrizedQuery(new List<object>() { "SEND" })))
                {
                    if (messagesReader == null)
                    {
                        pollTimer.Start();
                        return;
                    }
                    int count = 0;
                    while (messagesReader.Read())
                    {
                        // A positive MaxMessageSendingPerPoll caps the rows read per poll: with
                        // 10, at most 10 messages are sent and the rest wait for later polls. A
                        // value of 0 or less means no cap.
                        if (config.MaxMessageSendingPerPoll > 0)
                        {
                            if (count == config.MaxMessageSendingPerPoll)
                                break;
                        }
                        int id = messagesReader.GetInt32(0);
                        var message = new EnvelopeSMSText(messagesReader.GetString(1), messagesReader.GetString(2), messagesReader.GetString(3))
                        {
                            ExtensionCreatedby = config.ID,
                            ExtensionTag = id.ToString(),
                            MessageId = id.ToString()
                        };
                        message.AddHistory("Created by " + config.ID);

                        msgQueue.Add(message);
                        count++;
                    }
                }
            }
            catch (Exception ex)
            {
                pollTimer.Start();
                ILogEx.LogWithCode(logger, LogCodes.WarnCannotQueryIdleMessages, ex.Message);
            }
            // Sending happens after the reader is disposed. Rows collected before a read error are
            // still sent.
            foreach (var env in msgQueue)
            {
                SendSMS(env);
            }
            pollTimer.Start();
        }

        /// <summary>
        /// The row id travels in ExtensionTag and becomes the id parameter of each update. A
        /// "sending" update is queued on the worker before the message is handed to the message
        /// queue manager. Any status other than Accepted queues a "notsent" update with a reason
        /// naming the status and recipient.
        /// </summary>
        private void SendSMS(Envelope env)
        {
            try
            {
                var message = new Message(env.MessageId, this, env.Originator, env.Recipient, env.MessageData, "text/plain");
                message.MessageType = "SMS";    // properly set to SMS
                AddAction(delegate { var query = buildQuery(sendingQueryTemplate, env.ExtensionTag, "sending", message); databaseHandler.AddNonQuery(query); databaseHandler.ExecutePendingNonQueries(); });
                EnqueueResult result = messageManager.EnqueueMessage(message);
                try
                {
                    switch (result.Status)
                    {
                        case ResultStatus.Accepted: // forward to routing manager - will call HandleSmsSubmitNotification after the message was sent
                            ILogEx.LogWithCode(logger, LogCodes.InfoSmsRouted, message.Recipient);
                            break;
                        default:    // the message was not accepted (maybe invalid input)
                            AddAction(delegate 
                            { 
                                string reason = string.Format("Routing manager could not accept the message. Reason: {0}. Recipient: {1}", result.Status, env.Recipient);
                                var query = buildQuery(notSentQueryTemplate, env.ExtensionTag, "notsent", message, reason);
                                databaseHandler.AddNonQuery(query); 
                                databaseHandler.ExecutePendingNonQueries();
                                ILogEx.LogWithCode(logger, LogCodes.WarnSmsRoutingfailed, message.Recipient, result.Status);

                            });
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(logger, LogCodes.WarnCannotUpdateSmsInDatabase, ex.Message);       
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnCannotSendSmsFromDatabase, ex.Message);
            }
        }

        /// <summary>
        /// Passes no id or status, so only the 17 message values bind to the incoming template.
        /// </summary>
        private void HandleIncomingSMS(Message message)
        {
            var query = buildQuery(incomingQueryTemplate, null, null, message);
            databaseHandler.AddNonQuery(query);
            databaseHandler.ExecutePendingNonQueries();
        }

        /// <summary>
        /// A true Status selects the delivered template with "delivered"; a false Status selects
        /// the undelivered template with "undelivered". CallbackId is passed as the id.
        /// </summary>
        private void HandleSmsDeliveryReport(ReportMessage smsDeliveryMessage)
        {
            var query = buildQuery(
                smsDeliveryMessage.Status ? 
                    deliveredQueryTemplate : undeliveredQueryTemplate, 
                    smsDeliveryMessage.CallbackId, 
                    smsDeliveryMessage.Status ? "delivered" : "undelivered",
                    smsDeliveryMessage);
            databaseHandler.AddNonQuery(query);
            databaseHandler.ExecutePendingNonQueries();
        }

        /// <summary>
        /// On failure an empty reason is passed, so the not-sent template still gets its 20 values.
        /// On success, null adds no reason and the sent template gets 19.
        /// </summary>
        private void HandleSmsSubmitNotification(SubmitMessage submitNotificationMsg)
        {
            var query = buildQuery(
                submitNotificationMsg.Status ? 
                    sentQueryTemplate : notSentQueryTemplate,
                    submitNotificationMsg.CallbackId,
                    submitNotificationMsg.Status ? "sent" : "notsent",
                    submitNotificationMsg,
                    submitNotificationMsg.Status ? null : "");
            databaseHandler.AddNonQuery(query);
            databaseHandler.ExecutePendingNonQueries();
        }
        #endregion


        #region Processes messages from external links

        /// <summary>
        /// Unlike OnMessageReceived, this runs on the caller's thread instead of going through the
        /// action queue.
        /// </summary>
        protected override void SendIncomingMessage(Message message)
        {
            InternalSendmessage(message);
        }

        #endregion Processes messages from external links

        public override bool IsConnected()
        {
            return Connected;
        }

        #region interface IOutsideLine
        public string LineId
        {
            get;
            private set;
        }
        /// <summary>
        /// Same text as the DatabaseTask.SmsApi member name.
        /// </summary>
        public override string Type
        {
            get
            {
                return "SmsApi";
            }
        }
        #endregion   interface IOutsideLine
        #region interface ITask
        public bool Connected
        {
            // Reports false while stopped, because Stop clears databaseHandler.
            get { return databaseHandler?.Connected??false; }
        }
        public string ConnectionName
        {
            get { return config.ID; }
        }
        #endregion interface ITask
    }
}
