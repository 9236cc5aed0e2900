/*
 * Tracks the recording of one call, identified by its master session id. StartRecording waits for
 * the answered event before it starts the connector and announces the files. StopRecording stops
 * the connector; once the connector reports that it has finished, the joined file paths go into
 * call history, completion is announced, and the files are emailed or queued for upload as the
 * profile config requires. ReplaceSession lets the same context follow a new leg of the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using VeltaBex;
using VeltaBex.CallHistory;
using VeltaBex.CallRecording;
using VeltaBex.Config.CallRecording;
using VeltaBex.Config.SIP;
using VeltaBex.Log;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.Message.Email.Headers;
using VeltaBex.Message.MessageTemplate;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.DAO;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Session;

namespace MelleTra.CallRecording
{
    /// <summary>
    /// Two contexts are equal when their sessions share a master session id, so all legs of one
    /// call match the same context.
    /// </summary>
    internal class CallRecordingContext : IEquatable<CallRecordingContext>
    {
        private ICallRecordingNotificationService callRecordingNotificationService;
        private ISIPExtensionConfigStore sipExtensionConfigStore;
        private ISession session;
        private readonly CallRecordingConfig config;

        private readonly ILog logger = LogManager.GetLogger("CallRecordingService");
        private readonly Resender resender;
        /// <summary>
        /// This is set when the call is answered and is later passed to the email template as the
        /// recording start.
        /// </summary>
        private DateTime recordStart;
        private ConnectorContext connector_context;
        private readonly CallHistoryDao callHistoryDao;

        public CallRecordingContext(ISession my_session, CallRecordingConfig my_config, Resender my_resender)
        {
            sipExtensionConfigStore = ServiceLocator.GetService<ISIPExtensionConfigStore>();
            session = my_session;
            config = my_config;
            resender = my_resender;
            callRecordingNotificationService = ServiceLocator.GetService<ICallRecordingNotificationService>();
            callHistoryDao = new CallHistoryDao();
            
            // The connector is built once here and is reused through start, stop and session
            // replacement.
            connector_context = new ConnectorContext(session, config);
        }

        public bool HasSession(ISession my_session)
        {
            // Only master ids are compared, so a different leg of the same call also counts as
            // this context's session.
            var logged_in = session.MasterSessionID == my_session.MasterSessionID;
            return logged_in;
        }

        public bool Equals(CallRecordingContext other)
        {
            return HasSession(other.session);
        }

        /// <summary>
        /// Later notifications, history lookups and emails use the new session. Errors are logged
        /// and not thrown, which can leave the connector on the old session.
        /// </summary>
        public void ReplaceSession(ISession newSession)
        {
            try
            {
                session = newSession;
                if(connector_context != null)
                    connector_context.ReplaceSession(newSession);
            }
            catch (Exception e)
            {
                logger.ErrorFormat("Error occured while replacing session during recording: {0}", e.Message);
            }
        }

        public void StartRecording()
        {
            // The handler is attached to the session held at this moment, and recording begins
            // only on its answered event.
            session.SessionStateChanged += delegate(object sender, SessionStateChangeEventArgs args)
                                               {
                                                   if(args.IsCallAnsweredEvent == false)
                                                       return;
                                                   try
                                                   {
                                                       // The start time is taken before the connector
                                                       // starts, so the email reflects the answer time.
                                                       recordStart = DateTime.Now;
                                                       connector_context.Start();

                                                       logger.LogWithCode(PBXLogCodes.CALL_RECORDING_STARTED, config.ProfileName, session);
                                                       // The file list is joined with ';', for example
                                                       // "a.wav;b.wav".
                                                       callRecordingNotificationService.NotifyCallRecordingStarted(new CallRecordingInfo(session.MasterSessionID, string.Join(";", connector_context.RecordedFiles)));
                                                       new Notification(session, config);
                                                   }
                                                   catch (Exception e)
                                                   {
                                                       logger.LogWithCode(PBXLogCodes.RECORDING_START_PROBLEM,
                                                                          config.ProfileName, session, e.Message);
                                                   }
                                               };
        }

        /// <summary>
        /// Nothing happens if no connector exists.
        /// </summary>
        public void StopRecording()
        {
            if(connector_context == null)
                return;

            // The completion handler is attached before Stop so that it is in place even if the
            // connector finishes during Stop.
            connector_context.FinishedRecording += delegate(object sender, EventArgs args)
                                                       {
                                                           try
                                                           {
                                                               // The history row is matched by master session id.
                                                               // If no row exists, the path is not stored and
                                                               // completion is not announced, but the email and
                                                               // upload steps still run.
                                                               var call_history_entry = callHistoryDao.GetCallHistoryEntryBySessionId(session.MasterSessionID);
                                                               if (call_history_entry != null)
                                                               {
                                                                   call_history_entry.RecordingPath =
                                                                       string.Join(";", connector_context.RecordedFiles);
                                                                   callRecordingNotificationService.NotifyCallRecordingCompleted(new CallRecordingInfo(session.MasterSessionID, string.Join(";", connector_context.RecordedFiles)));
                                                                   callHistoryDao.Save(call_history_entry);
                                                               }

                                                               // The connector is disposed before email and upload,
                                                               // which read only its RecordedFiles list.
                                                               connector_context.Dispose();
                                                               if (config.SendRecordingsToEmailAddresses)
                                                               {
                                                                   SendEmail(connector_context.RecordedFiles);
                                                               }
                                                               // FTP and web server uploads each add one resend
                                                               // entry per file, so both can be queued for the same
                                                               // recordings.
                                                               if (config.UploadRecordingsToFTPServer)
                                                               {
                                                                   AddToResender(connector_context.RecordedFiles,
                                                                                 ResendType.FTP, session);
                                                               }
                                                               if (config.UploadRecordingsToWebserver)
                                                               {
                                                                   AddToResender(connector_context.RecordedFiles,
                                                                                 ResendType.WebServer, session);
                                                               }
                                                           }
                                                           catch(Exception e)
                                                           {
                                                               // A failure at any step is logged with the profile
                                                               // name, and the remaining steps are skipped.
                                                               logger.LogWithCode(PBXLogCodes.QUEUE_UNABLE_SEND_EMAIL, config.ProfileName, e.Message);
                                                           }
                                                       };
            connector_context.Stop();
        }

        private void SendEmail(string[] file_paths)
        {
            var builder = new NotificationEmailContentBuilder(session);
            var template = builder.GetMessageTemplate(config.ProfileName, string.Join(", ", file_paths), recordStart,
                                                       config.RecordingFormat.ToString());
            // EmailAddresses is split on ';'. The first entry becomes the recipient and the rest
            // become CC, so "A;B;C" sends to A with B and C copied.
            var recievers = config.EmailAddresses.Split(';').ToList();
            string to = recievers.First();
            recievers.RemoveAt(0);
            List<IMessageHeader> headers = new List<IMessageHeader>{new CcHeaderList(recievers)};

            // The sender is the system extension's id.
            EmailMessage message = new EmailMessage(SystemExtension.Instance.ExtensionID,
                                                    to, null, null, 10, false, headers);

            foreach (var file_path in file_paths)
            {
                try
                {
                    // Files that are missing or have empty paths are logged and skipped, and the
                    // message is still sent with whatever attachments succeeded.
                    if (!string.IsNullOrEmpty(file_path) && File.Exists(file_path))
                    {
                        message.AddAttachment(file_path, file_path);
                    }
                    else
                    {
                        logger.LogWithCode(
                                           PBXLogCodes.
                                               MESSAGE_QUEUE_MANAGER_ERROR_WHEN_ENQUEUE_SYSTEM_MSG,
                                           string.IsNullOrEmpty(file_path)
                                               ? "file path is null"
                                               : "file path " + file_path + " does not exist");
                    }
                }
                catch(Exception e)
                {
                    logger.LogWithCode(
                                       PBXLogCodes.
                                           MESSAGE_QUEUE_MANAGER_ERROR_WHEN_ENQUEUE_SYSTEM_MSG,
                                       e.Message);
                }    
            }

            // Template parameters are applied after the attachments are added and before the
            // message is queued.
            template.SetMessageParameterValues(message);

            var system_message = new SystemMessage(message, template);
            IMessageQueueManager messageQueueManager =
                ServiceLocator.GetService<IMessageQueueManager>();
            EnqueueResult result = messageQueueManager.EnqueueMessage(system_message, null);

            // Any status other than Accepted is logged as a sending problem, and the method
            // returns without the sent log.
            if (result.Status != ResultStatus.Accepted)
            {
                logger.LogWithCode(PBXLogCodes.CALL_RECORDING_PROBLEM_SENDING_EMAIL, config.ProfileName, config.EmailAddresses);
                return;
            }
            logger.LogWithCode(PBXLogCodes.CALL_RECORDING_EMAIL_SENT, config.ProfileName, config.EmailAddresses);
        }

        private void AddToResender(string[] filenames, ResendType type, ISession session_details)
        {
            foreach (var filename in filenames)
            {
                // Each file is queued separately with the profile id, so three files with FTP
                // upload give three resend entries.
                resender.Add(filename, config.ID, type, session_details);
            }
        }
    }
}
