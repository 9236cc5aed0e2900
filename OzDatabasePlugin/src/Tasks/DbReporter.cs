/*
 * Writes one database row for each finished call. As sessions are created they are grouped by
 * master session ID, and the IDs of calls that started recording are noted. When a session closes
 * and no active session still shares its master ID, the group's talk durations are summed, an
 * optional recording URL is built, and an insert is queued and run from a parameterized template.
 * Start subscribes to the call manager and creates the database handler, and Stop undoes both. The
 * session handlers, Start and Stop all run under the same lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

using System.Collections.Concurrent;

using log4net;

using GarmeNia.ServiceLocator;
using GarmeNia;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;

using OzDatabasePlugin.Config;

using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;

using VeltaBex.CallRecording;
using VeltaBex.Util;


namespace OzDatabasePlugin.Tasks
{
    /// <summary>
    /// A connection task that logs calls, built from a report connection setting.
    /// </summary>
    class DbReporter : ITask
    {
        private ILog logger;
        private ReportDatabaseConfig dbinfo;
        /// <summary>
        /// Guards the sessions map, its lists, the recording set and the database handler across
        /// call events and Start or Stop.
        /// </summary>
        private object sync;

        // database management
        private IDatabaseHandler databaseHandler;
        private IDatabaseHandlerFactory databaseHandlerFactory;

        // managing calls
        private ICallManager callManager;
        /// <summary>
        /// Maps each master session ID to every session created under that call, in creation order.
        /// </summary>
        private ConcurrentDictionary<string, List<ISession>> sessions = new ConcurrentDictionary<string, List<ISession>>();

        // paths for backup files
        private string backupFilename;
        private string errorFileName;
        private ParametrizedQueryTemplate sqlTemplate;

        // recording capturing
        ICallRecordingNotificationService recordingNotificationService;
        /// <summary>
        /// Master session IDs whose recording has started. An ID is removed when its call row is
        /// written.
        /// </summary>
        private List<string> sessionWithRecording = new List<string>();

        /// <summary>
        /// The order of these names must match the order of the values passed in SessionClosed,
        /// because each value is bound to the field at the same position.
        /// </summary>
        private List<string> reportFields = new List<string>() { "starttime", "source", "callerid", "dialed",
                                                                 "destination", "duration", "callstate", "recordurl",
                                                                 "callerdialed", "callercallid", "calleecallid"};

        public DbReporter(ReportDatabaseConfig dbinfo)
        {
            this.dbinfo = dbinfo;
            databaseHandlerFactory = ServiceLocator.GetService<IDatabaseHandlerFactory>();
            callManager = ServiceLocator.GetService<ICallManager>();
            // dbinfo must be assigned first, because ConnectionName reads dbinfo.ID.
            logger = LogManager.GetLogger("Extension.OzDatabasePlugin.Connection." + ConnectionName);

            sync = new object();

            recordingNotificationService = ServiceLocator.GetService<ICallRecordingNotificationService>();
            if (recordingNotificationService != null)
            {
                recordingNotificationService.CallRecordingStarted += RecordingNotificationServiceOnCallRecordingStarted;
            }

            // Backup and error file names use the setting ID, one pair of files per connection.
            backupFilename = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), String.Format("ReportBackup-{0}.sql", dbinfo.ID));
            errorFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), String.Format("ReportError-{0}.sql", dbinfo.ID));

            // The template binds the configured SQL text to the field names above for the
            // configured data source.
            sqlTemplate = new ParametrizedQueryTemplate(dbinfo.SQLTemplate, reportFields, dbinfo.DataSource);
        }

        private void RecordingNotificationServiceOnCallRecordingStarted(object sender, CallRecordingInfo callRecordingInfo)
        {
            if (!sessionWithRecording.Contains(callRecordingInfo.MasterSessionId))
            {
                sessionWithRecording.Add(callRecordingInfo.MasterSessionId);
            }
        }

        public void SessionEstablished(object sender, VoIPEventArgs<ISession> voIpEventArgs)
        {
            lock (sync)
            {
                ISession session = voIpEventArgs.Item;
                // The first session of a call creates a new list, and later ones are appended to
                // it. The update delegate changes the list in place, which is why the lock is
                // held.
                sessions.AddOrUpdate(session.MasterSessionID, new List<ISession>() {session}, (string s, List<ISession> list) => { list.Add(session); return list; });
            }
        }

        public void SessionClosed(object sender, VoIPEventArgs<ISession> voIpEventArgs)
        {
            lock (sync)
            {
                ISession session = voIpEventArgs.Item;
                List<ISession> removeEntry;
                // A session whose call was never recorded here is ignored, for example one created
                // before Start subscribed.
                if (!sessions.TryGetValue(session.MasterSessionID, out removeEntry)) return;

                // If a leg of the same call is still active, the row is deferred so that the last
                // close reports the whole call.
                if (callManager.ActiveSessions.Any(s => s.MasterSessionID == session.MasterSessionID)) return;

                TimeSpan callDuration = new TimeSpan();
                foreach (ISession sess in removeEntry)
                {
                    // Talk durations add up across legs. For example, 30 s and 45.6 s give 75.6 s,
                    // which the (int) cast below truncates to 75.
                    callDuration += sess.TalkDuration;
                }

                // The first session supplies the start time, parties and dialed numbers. The
                // session that just closed supplies the final state and the call IDs.
                ISession first = removeEntry.First();
                string recordingUrl = "";
                if (sessionWithRecording.Contains(session.MasterSessionID))
                {
                    String localUrl = GuiAddressHelper.GenerateHttpAddress();
                    // With no local address the URL stays empty, but the recording mark is still
                    // cleared.
                    if (localUrl != null)
                    {
                        recordingUrl = localUrl + "/CallHistory/GetRecordingFile?id=" + session.MasterSessionID;
                    }
                    sessionWithRecording.Remove(session.MasterSessionID);
                }

                // Start time is when the call's first session began, formatted as yyyy-MM-dd HH:mm:ss.
                databaseHandler.AddNonQuery(sqlTemplate.GenerateParametrizedQuery(
                                            new List<object>() { 
                                            first.StartTime.ToString(@"yyyy-MM-dd HH:mm:ss"), 
                                            first.CallerInfo.Owner.ExtensionID, 
                                            first.CallerInfo.DialInfo.CallerID,
                                            first.CalleeInfo.DialInfo.Dialed, 
                                            first.CalleeInfo.Owner.ExtensionID, 
                                            (int)callDuration.TotalSeconds, 
                                            session.SessionState.ToString(),
                                            recordingUrl,
                                            first.CallerInfo.DialInfo.Dialed,
                                            session.CallerInfo.CallID,
                                            session.CalleeInfo.CallID}));

                // The queued insert runs at once instead of waiting for a later batch.
                databaseHandler.ExecutePendingNonQueries();

                // The entry is dropped only after the write, so a later close under the same ID
                // finds nothing and returns.
                sessions.TryRemove(session.MasterSessionID, out removeEntry);
            }
        }

        #region ITask Members
        public bool Connected
        {
            // The handler is null before Start and after Stop, and then the task reports itself as
            // not connected.
            get { return databaseHandler == null ? false : databaseHandler.Connected; }
        }

        public string ConnectionName
        {
            get { return dbinfo.ID; }
        }

        public void Start()
        {
            lock (sync)
            {
                // The null check makes repeated Start calls add no extra subscriptions or
                // handlers.
                if (databaseHandler == null)
                {
                    callManager.SessionCreated += SessionEstablished;
                    callManager.SessionClosed += SessionClosed;
                    
                    databaseHandler = databaseHandlerFactory.CreateDatabaseHandler(new DbConnectionInfo(dbinfo.DataSource, dbinfo.ConnectionString), 
                                                                                     logger, backupFilename, errorFileName);
                    // The handler uses the backup and error files from the constructor, which are
                    // named by config ID in the assembly's folder.
                    databaseHandler.Activate();
                }
            }
        }   

        public void Stop()
        {
            lock (sync)
            {
                if (databaseHandler != null)
                {
                    callManager.SessionCreated -= SessionEstablished;
                    callManager.SessionClosed -= SessionClosed;

                    databaseHandler.Deactivate();
                    // Clearing the handler lets a later Start subscribe again and create a new
                    // one.
                    databaseHandler = null;
                }
            }
        }
        #endregion
    }
}
