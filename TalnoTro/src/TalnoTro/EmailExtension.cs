/*
 * Sends messages out as e-mail over SMTP for one configured line and keeps failed mails for later
 * retries. Incoming messages pass through OnMessageReceived, which resolves sender and recipient
 * addresses into an EmailMessage; SendMessage then sends it asynchronously, and its completion
 * handler either finalises the mail or hands it to UpdateReSendStore. A one-minute timer replays
 * due entries from the resend store, and a ten-minute timer probes the SMTP server to refresh
 * State, which reports line up/down changes to the notification manager. The lock `sync` guards
 * the set of in-flight SMTP clients, config swaps and resend-store updates, while `stateFlagSync`
 * guards only the state fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Timers;
using VeltaBex;
using VeltaBex.Config.Email;
using VeltaBex.GUI.User;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using CyriVel;
using CyriVel.Config;
using TalnoTro.Log;
using VeltaBex.Message.Email.Headers;
using log4net;
using VeltaBex.Config;
using VeltaBex.MessageQueue;
using VeltaBex.NotificationManager;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util;
using Ozeki.VoIP;

namespace TalnoTro
{
    using System.ComponentModel.Composition;

    /// <summary>
    /// Exported through MEF as the IEmailExtension implementation; the base class receives the
    /// config ID as the extension ID.
    /// </summary>
    [Export(typeof(IEmailExtension))]
    public class EmailExtension : MessageSenderQueueHandler, IEmailExtension
    {
        public const string TypeName = "EmailService";
        /// <summary>
        /// Replaced by reference in Modify; readers outside the lock may see either the old or the
        /// new config.
        /// </summary>
        private EmailConfig emailConfig;
        private readonly IEmailReSendStore emailReSendStore;

        private readonly System.Timers.Timer getFromResendCollectionTimer;

        private readonly Object sync = new Object();
        private readonly ILog logger;

        /// <summary>
        /// Clients with a send in progress, so Modify can cancel them; completion handlers remove
        /// them again under `sync`.
        /// </summary>
        private readonly HashSet<SmtpClient> smtpClients = new HashSet<SmtpClient>();

        private readonly IMessageQueueManager pbxMessageManager;
        private readonly IEmailConfigStore emailConfigstore;
        private readonly EmailExtensionHelper emailExtensionHelper;
        private readonly IUserConfigStore userConfigStore;
        private readonly INotificationManager notificationManager;

        private readonly System.Timers.Timer stateCheckerTimer;
        private readonly object stateFlagSync = new object();
        /// <summary>
        /// Current state, which may be Init while a probe runs; LastState keeps the last state that
        /// was reported.
        /// </summary>
        private EmailState state;

        /// <summary>
        /// Only updated by the State setter for Success, Failed, Repeating and AfterRepatingFailed,
        /// never for Init.
        /// </summary>
        public EmailState LastState { get; private set; }


        public EmailState State 
        { 
            get { return state; }
            // Notifies only when the new value differs from LastState, so repeated states raise no
            // second notification. Init is stored in state but neither reported nor copied into
            // LastState, so a probe that goes Success, Init, Success notifies once; a later Failed
            // then reports the line down.
            private set 
            {
                lock (stateFlagSync) 
                {
                    if (LastState != value) {
                        switch (value) {
                            case EmailState.Success:
                                LastState = value;
                                notificationManager.OutsideLineStateChanged(true, emailConfig.ID);
                                break;
                            case EmailState.Failed:
                            case EmailState.Repeating:
                            case EmailState.AfterRepatingFailed:
                                LastState = value;
                                notificationManager.OutsideLineStateChanged(false, emailConfig.ID);
                                break;
                        }
                    }
                    state = value;
                }
            }
        }

        /// <summary>
        /// ServiceLocator lookups must succeed before Modify runs, because Modify can start a probe
        /// that uses the notification manager. Because emailConfig is still null, the
        /// ReferenceEquals check in Modify passes and the config is stored.
        /// </summary>
        public EmailExtension(EmailConfig emailConfig) : base (emailConfig.ID)
        {
            LastState = EmailState.Init;
            pbxMessageManager = ServiceLocator.GetService<IMessageQueueManager>();
            emailReSendStore = ServiceLocator.GetService<IEmailReSendStore>();
            emailConfigstore = ServiceLocator.GetService<IEmailConfigStore>();
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            notificationManager = ServiceLocator.GetService<INotificationManager>();
            this.logger = LogManager.GetLogger(Constants.GetLoggerName(emailConfig.ID));
            this.emailExtensionHelper = new EmailExtensionHelper(logger);
            this.LineId = emailConfig.ID;
            this.Modify(emailConfig);

            // Every 60 seconds the resend store is checked for mails whose next attempt is due.
            getFromResendCollectionTimer = new System.Timers.Timer(60000); // In milliseconds
            getFromResendCollectionTimer.Elapsed += getFromResendCollectionTimer_Elapsed;
            getFromResendCollectionTimer.Enabled = true;

            // Every 600000 ms (ten minutes) the SMTP server is probed again to refresh State.
            stateCheckerTimer = new System.Timers.Timer(600000);
            stateCheckerTimer.Elapsed += StateCheckerTimerOnElapsed;
            stateCheckerTimer.Enabled = true;
        }

        /// <summary>
        /// Connected means the last stored state is Success; Init, during a probe, counts as not
        /// connected.
        /// </summary>
        public override bool IsConnected()
        {
            lock (stateFlagSync) {
                return state == EmailState.Success;
            }
        }

        /// <summary>
        /// Outgoing messages take the same path as received ones, so both get address resolution
        /// and logging.
        /// </summary>
        public override void SendOutMessage(Ozeki.VoIP.Message message)
        {
            this.OnMessageReceived(message);
        }

        public string LineId { get; private set; }

        public IEnumerable<string> GetPhoneNumbers()
        {
            // E-mail lines have no phone numbers; callers receive null, not an empty sequence.
            return null;
        }

        public override string Type
        {
            get { return TypeName; }
        }

        /// <summary>
        /// Cancels every in-flight send on a config change; the cancelled completions return
        /// without touching the resend store. A disabled config only stops the probe from starting
        /// here, though the ten-minute timer still calls RefreshEmailProviderState.
        /// </summary>
        public void Modify(EmailConfig pEmailConfig)
        {
            HashSet<SmtpClient> oldSmtpClients;
            lock (sync) {
                // The extension's own save of the config it holds (sent counter, valid SMTP) changes
                // nothing here, so the mail being sent is not cancelled.
                if (ReferenceEquals(emailConfig, pEmailConfig))
                    return;
                emailConfig = pEmailConfig;
                // The copy is iterated while the live set is emptied, so completion handlers that
                // remove clients cannot change the collection being enumerated.
                oldSmtpClients = new HashSet<SmtpClient>(smtpClients);
                smtpClients.Clear(); // Do not call Remove on foreach because it will changed the next collection of Enumeration => InvalidOperationException
                foreach (SmtpClient smtpClient in oldSmtpClients) 
                    smtpClient.SendAsyncCancel();

                if (emailConfig.Enabled)
                    RefreshEmailProviderState();
            }
        }

        /// <summary>
        /// Runs the probe on a background task, so State can change after Modify or the timer has
        /// returned. It reads emailConfig at run time, which is the current config if Modify has
        /// swapped it.
        /// </summary>
        private void RefreshEmailProviderState()
        {
            Task.Factory.StartNew(() => {
                try {
                    State = EmailState.Init;
                    Telnet telnet = new Telnet();
                    string welcomeMessage = telnet.DoTelnet(emailConfig.SMTPServerName, emailConfig.Port, emailConfig.UserName, emailConfig.Password);
                    // A null reply leaves the state at Init unless the config has already been
                    // proven by a successful send or test, in which case it counts as Success.
                    if (welcomeMessage == null) {
                        if (emailConfig.IsValidSmtp)
                            State = EmailState.Success;
                        return;
                    }
                    // A "220" greeting is SMTP's service-ready code. ClientInfo keeps "Cannot..."
                    // texts whole; otherwise the four-character code prefix is cut and trailing
                    // NUL characters trimmed, so "220 mail ready\0\0" becomes "mail ready".
                    State = welcomeMessage.StartsWith("220") ? EmailState.Success : EmailState.Failed;
                    emailConfig.ClientInfo = welcomeMessage.StartsWith("Cannot") ? welcomeMessage : welcomeMessage.Remove(0, 4).TrimEnd('\0');
                }
                catch (Exception) {
                }
            });
        }

        // Timer Eventhandler TimeOut
        private void getFromResendCollectionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; two ticks may overlap when a pass takes longer than a
            // minute.
            TryGetAndSendMessagesFromResendCollection();
        }

        private void StateCheckerTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Unlike Modify, this probes regardless of whether the config is enabled.
            RefreshEmailProviderState();
        }

        /// <summary>
        /// Replays the due resend entries for this extension; each entry's EmailGuid is passed on
        /// so a later success or failure finds the same store entry.
        /// </summary>
        private void TryGetAndSendMessagesFromResendCollection()
        {
            foreach (EmailReSendConfig email in emailReSendStore.GetByUsername(ExtensionID))
            {
                // Stops the whole pass at the first entry not yet due, relying on the store
                // returning entries in next-attempt order.
                if (email.NextAttempt > DateTime.Now){
                    return; // List is sorted by NextAttemptTime, so we dont have to check the rest.
                }
                // Held per entry while the message is rebuilt and the send is started, so Modify
                // cannot swap the config in between.
                lock(sync) {
                    // Create new Headers for message
                    List<IMessageHeader> headers = new List<IMessageHeader>
                    {
                        new ReplyToHeaderList(email.ReplyToList),
                        new CcHeaderList(email.CcToList)
                    };

                    // Rebuilt from the stored fields with the saved Reply-To and Cc lists as
                    // headers.
                    EmailMessage emailMessage = new EmailMessage(email.EmailInstanceGuid, email.OwnerExtension, email.From, email.To, email.Content, email.Subject, email.HopCount, email.IsBodyHtml, headers);

                    // We have to release the attachments streams and check the attached files, because they are deleting after attachment created.
                    try {
                        foreach (KeyValueHelperForEmailResendConfig att in email.Attachments) {
                            if (File.Exists(att.FilePath)) {
                                // The file is opened with read sharing and closed right after
                                // AddAttachment, so the temp file can be deleted on the next line.
                                using (FileStream fileStream = new FileStream(att.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                                    emailMessage.AddAttachment(fileStream, att.Name);
                                }
                                // Deletion failure is only logged; the attachment has already been
                                // added to the message.
                                if (!emailExtensionHelper.TryDeleteTempFile(att.FilePath)) {
                                    logger.LogWithCode(LogCodes.WarnCannotDeleteAttachmentFile, emailMessage.ID,
                                        att.FilePath ?? " null ", emailMessage.ID);
                                }
                            } else {
                                logger.LogWithCode(LogCodes.WarnCannotCreateAttachment, att.FilePath ?? " null ",
                                    emailMessage.ID, "File not exist.");
                            }
                        }
                    } catch (Exception) { // if before successfully sent an e-mail the file then delete it, a new FileNotFoundEx will throw, because the file not exist
                        // Any exception stops adding the remaining attachments, but the mail is
                        // still sent with those added so far.
                        logger.LogWithCode(LogCodes.WarnCannotCreateAttachment, "", emailMessage.ID, "General exception during add attachment to a resended message.");
                    }

                    // Runs inside the lock; SendMessage takes `sync` again, which is allowed
                    // because the monitor is re-entrant on the same thread.
                    SendMessage(emailMessage, email.EmailGuid);
                }
            }
        }

        public override void OnMessageReceived(Ozeki.VoIP.Message message)
        {
            // A null message is logged and dropped without raising a not-sent event.
            if (message == null) {
                logger.LogWithCode(LogCodes.WarnCannotSendNullMessage, "in default extension SendMessage");
                return;
            }
            // A report this line raised (on a mail whose source is the line) comes back to it: it is not mailed.
            if (message is ReportMessage && message.Source != null && message.Source.ExtensionID == ExtensionID)
                return;

            // Null when the addresses could not be made valid or conversion threw; the request is
            // still logged with empty subject and attachment text.
            EmailMessage emailMessage = GetEmailMessageToSend(message);
            logger.LogWithCode(LogCodes.InfoSubmissionRequestAccepted, message.ID, message.Sender,
                message.Recipient, emailMessage == null ? string.Empty : emailMessage.Subject,
                emailMessage == null || emailMessage.AttachmentsWithFilePaths.Count == 0 ? string.Empty : emailMessage.AttachmentsWithFilePaths.Count + " file(s) attached.");

            if (emailMessage == null) {
                return;
            }
            // A fresh message has no resend entry yet, so an empty guid is passed.
            SendMessage(emailMessage, string.Empty);
        }

        private EmailMessage GetEmailMessageToSend(Ozeki.VoIP.Message message)
        {
            // Sender and recipient may be device IDs rather than addresses; such values are looked
            // up in the user store.
            String From = message.Sender;
            String To = message.Recipient;

            try {
                // An unknown device, or a user with no e-mail, falls back to the line's default
                // sender address.
                if (EmailMessage.IsInValidEmail(From)) {
                    UserConfig user = userConfigStore.GetUserByDeviceId(From);

                    if (user != null) {
                        From = user.ContactDetails.Email;
                    } else {
                        From = emailConfig.DefaultSenderAddress;
                    }

                    if (From == null) {
                        From = emailConfig.DefaultSenderAddress;
                    } 
                }

                // A recipient that is not an address and has no matching user is kept as given,
                // and the validity check below then decides.
                if (EmailMessage.IsInValidEmail(To)) {
                    UserConfig user = userConfigStore.GetUserByDeviceId(To);

                    if (user != null) {
                        To = user.ContactDetails.Email;
                    }
                }

                if (string.IsNullOrEmpty(From)){
                    From = emailExtensionHelper.GetNotNullSenderName(From, message.ID, emailConfig.DefaultSenderAddress);
                }

                // On invalid addresses a not-sent event is raised and null returned; any exception
                // also ends with null.
                if (emailExtensionHelper.IsValidEmailsAdded(To, From, message.ID, emailConfig.ID))
                {
                    EmailMessage email = message as EmailMessage;
                    if (email != null){
                        // Create valid message - Combine EmailMessage with valid emails
                        EmailMessage validEmail = new EmailMessage(email.ID, email.Source, From, To,
                            email.Content, email.Subject,
                            email.HopCount, email.IsBodyHtml, email.Headers.ToList());
                        validEmail.AddAttachment(email.AttachmentsWithFilePaths);
                        return validEmail;
                    }
                    // A non-e-mail message gets an empty subject and a plain-text body.
                    return new EmailMessage(message.ID, message.Source, From, To, message.Content, string.Empty, message.HopCount, false, message.Headers.ToList());
                }
                OnMessageNotSent(new MessageEventArgs(new SubmitMessage(this, message.ID, message.Source.ExtensionID, false), DeliveryStatus.NotSent, message.ID, null));
            }
            catch (Exception){
            }
            return null;
        }

        /// <summary>
        /// The emailGuid travels as the SendAsync user token and is used by the handler to update
        /// or clear the matching resend entry.
        /// </summary>
        private void SendMessage(EmailMessage emailMessage, string emailGuid)
        {
            // here we create a smtp client
            SmtpClient smtpClient = emailExtensionHelper.GetConfiguredSmtpClient(emailConfig);
            // Tracked so Modify can cancel in-flight sends. A completed send, successful or failed,
            // removes the client again.
            lock (sync) {
                smtpClients.Add(smtpClient);
            }
            try {
                System.Net.Mail.SendCompletedEventHandler sendCompletedHandler = null;
                // Runs on send completion. Exactly one of three paths is taken: error, cancelled,
                // or success.
                sendCompletedHandler = delegate(object sender, AsyncCompletedEventArgs e)
                {
                    // emailMessage.IsBodyHtml property call goes to null in try catch block when category high speeded e-mail sent
                    try{
                        // Reading IsBodyHtml of a disposed message throws ObjectDisposedException,
                        // which makes the handler return early.
                        if (emailMessage.IsBodyHtml) {}
                        if (emailMessage == null)
                        {
                            logger.LogWithCode(LogCodes.WarnCannotSendNullMessage, "in sendCompleted");
                            return;
                        }
                    } catch (ObjectDisposedException) {
                        logger.LogWithCode(LogCodes.WarnEmailMessageDisposed, emailConfig.ID);
                        return;
                    }

                    // if an error has been occurred eg.: no SMTP server, no network connection,
                    // the e-mail will be put into the resend store
                    if (e.Error != null)
                    {
                        // A failed send sets Repeating, which the State setter reports as line
                        // down.
                        State = EmailState.Repeating;
                        logger.LogWithCode(LogCodes.WarnSMTPServerUnavailable, emailConfig.ID, emailConfig.SMTPServerName, "sending error", e.Error.Message);
                        UpdateReSendStore(emailGuid, emailMessage);
                        // The send is over: Modify must not cancel it, the runtime refuses that.
                        lock (sync)
                        {
                            smtpClients.Remove(smtpClient);
                        }
                    }
                    else if (e.Cancelled)
                    {
                        // Cancellation only comes from Modify, which has already removed the
                        // client from the set, so nothing is left to clean up.
                        return;
                    }
                    else
                    { // Sending was succeed..
                        // Success reports the line up and removes any resend entry with this guid.
                        State = EmailState.Success;
                        lock (sync)
                        {
                            // When the e-mail sent we dont have to upadte or save it's ResendTimeCollection => we have to delete e-mail from ResendTimeCollection
                            if (emailReSendStore.Remove(emailGuid))
                            {
                                logger.LogWithCode(LogCodes.InfoRemovedFromResendStore, emailMessage.ID);
                                // Dont update file..
                            }

                            // Everything seems to be fine => we release the smtpClient
                            smtpClients.Remove(smtpClient);
                        }

                        // Delete e-mail files if send was succeed.. after sending
                        logger.LogWithCode(LogCodes.DebugEmailSuccessfullySended, emailMessage.ID);
                        try {
                            // Enables deletion of the attachment files before Dispose so the temp
                            // files go away along with the message.
                            emailMessage.FileDeletionEnabled();
                            emailMessage.Dispose();
                        }
                        catch (Exception) {
                            logger.LogWithCode(LogCodes.DebugExceptionInDispose, emailMessage.ID, "in success case");
                        }

                        // Debug code for more detailed SMTP information
                        // Going to telnet after success sending
                        try {
                            // Runs a synchronous telnet call on the completion thread just to
                            // refresh ClientInfo; its errors are swallowed.
                            Telnet telnet = new Telnet();
                            string welcomeMessage = telnet.DoTelnet(emailConfig.SMTPServerName, emailConfig.Port, emailConfig.UserName, emailConfig.Password);
                            if (welcomeMessage != null)
                                emailConfig.ClientInfo = welcomeMessage.StartsWith("Cannot") ? welcomeMessage : welcomeMessage.Remove(0, 4).TrimEnd('\0');
                        }
                        catch (Exception) {
                        }
                        // The sent event goes out before the config is marked valid and saved.
                        OnMessageSent(new MessageEventArgs(new SubmitMessage(this, emailMessage.ID, emailMessage.Source.ExtensionID, true), DeliveryStatus.Sent, emailMessage.ID, null));
                        // Marking the SMTP valid raises the retry limit in UpdateReSendStore from
                        // 5 to 125 attempts.
                        emailConfig.SetIsValidSmtPtoTrue();
                        emailConfigstore.Modify(emailConfig);
                
                    }
                };
                // The handler is attached before SendAsync starts, so a quick completion is not
                // missed.
                smtpClient.SendCompleted += sendCompletedHandler;
                MailMessage preparedEmail = emailExtensionHelper.CreateMailMessageFromEmailMessage(emailMessage, emailConfig);
                // Saves the config, which is the same object this extension holds, so Modify
                // returns early and does not cancel the send that is starting.
                emailConfigstore.Modify(emailConfig);
                logger.LogWithCode(LogCodes.InfoSendingMessage, emailMessage.ID, emailConfig.NumberOfSentMessages, emailMessage.AttachmentsWithFilePaths.Count == 0 ? string.Empty : emailMessage.AttachmentsWithFilePaths.Count + " file(s) attached.");
                // Exceptions thrown while preparing or starting the send are handled below rather
                // than in the completion handler.
                smtpClient.SendAsync(preparedEmail, emailGuid);
            }
            catch (SmtpException smtpEx){
                // The SMTP status code is turned into readable text for the log, and the mail goes
                // to the resend store.
                string smtpStatusMessage = emailExtensionHelper.GetSMTPStatusMessageFromCode(smtpEx.StatusCode);
                logger.LogWithCode(LogCodes.WarnSMTPServerError, emailConfig.ID, smtpEx.StatusCode.ToString(), smtpStatusMessage);
                UpdateReSendStore(emailGuid, emailMessage);
            }
            catch (Exception ex) {
                // If source and target e-mail addresses are valid...
                if (emailExtensionHelper.IsValidEmailsAdded(emailMessage.Recipient, emailMessage.Sender, emailMessage.ID, emailConfig.ID))
                {
                    State = EmailState.Failed;
                    logger.LogWithCode(LogCodes.WarnSMTPServerUnavailable, emailConfig.ID, emailConfig.SMTPServerName, "state error", ex.Message);
                    UpdateReSendStore(emailGuid, emailMessage);
                }
                else
                {
                    OnMessageNotSent(new MessageEventArgs(new SubmitMessage(this, emailMessage.ID, emailMessage.Source.ExtensionID, false), DeliveryStatus.NotSent, emailMessage.ID, null));
                    try{
                        emailMessage.FileDeletionEnabled();
                        emailMessage.Dispose();
                    }
                    catch (Exception) {
                        logger.LogWithCode(LogCodes.DebugExceptionInDispose, emailMessage.ID, "in invalid e-mail disposing");
                    }
                }
            }
        }

        /// <summary>
        /// Records one failed attempt. The first failure adds a resend entry, later failures raise
        /// its attempt count until the limit, and at the limit the mail is dropped and reported not
        /// sent.
        /// </summary>
        private void UpdateReSendStore(string emailGuid, EmailMessage emailMessage)
        {
            if (emailMessage == null)
            {
                logger.LogWithCode(LogCodes.WarnCannotSendNullMessage, "in updateResendStore");
                return;
            }

            lock (sync) {
                EmailReSendConfig alreadySentEarlierEmail = emailReSendStore.Get(emailGuid);
                if (alreadySentEarlierEmail == null) // null, so not found the email guid in the ResendCollection => first fail
                {
                    logger.LogWithCode(LogCodes.WarnEmailAddedToReSenderCollection, emailConfig.ID, emailMessage.Sender, emailMessage.Recipient, emailMessage.Subject, emailMessage.ID);
                    // if the new e-mail message resend list entry will created on first fail, we have to make the attachment only for path to prevent a memory leak
                    emailMessage.ReleaseAttachmentsStreams();
                    emailReSendStore.Add(new EmailReSendConfig(ExtensionID, emailMessage));
                }
                else if ((!emailConfig.IsValidSmtp && alreadySentEarlierEmail.CountOfAttempt >= 5) || (emailConfig.IsValidSmtp && alreadySentEarlierEmail.CountOfAttempt >= 125 )){
                    logger.LogWithCode(LogCodes.WarnEmailRemovedFromReSenderCollection, emailConfig.ID, emailMessage.Sender, emailMessage.Recipient, emailMessage.Subject, emailMessage.ID, alreadySentEarlierEmail.CountOfAttempt);
                    // AfterRepatingFailed reports the line down.
                    State = EmailState.AfterRepatingFailed;
                    emailReSendStore.Remove(alreadySentEarlierEmail);
                    OnMessageNotSent(new MessageEventArgs(new SubmitMessage(this, emailMessage.ID, emailMessage.Source.ExtensionID, false), DeliveryStatus.NotSent, null, null));
                    try {
                        emailMessage.FileDeletionEnabled();
                        emailMessage.Dispose();
                    }
                    catch (Exception) {
                        logger.LogWithCode(LogCodes.DebugExceptionInDispose, emailMessage.ID, "in removed from ResendCollection disposing");
                    }
                }
                else // Cyclic fail..
                {
                    // The stored attachment list is rebuilt from the message's current file paths,
                    // so it matches the files that still exist.
                    alreadySentEarlierEmail.Attachments.Clear();
                    // We have to release the attachments streams and make the attachment only for path to prevent a memory leak
                    emailMessage.ReleaseAttachmentsStreams();
                    foreach (AttachmentWithFilePath attachment in emailMessage.AttachmentsWithFilePaths){
                        alreadySentEarlierEmail.Attachments.Add(new KeyValueHelperForEmailResendConfig(attachment.Filepath, attachment.Attachment.Name));
                    }
                    
                    // The new count is saved with the entry; the next-attempt time itself is
                    // managed by the store or entry, not here.
                    alreadySentEarlierEmail.CountOfAttempt += 1; // increase attempt count for next try
                    emailReSendStore.Modify(alreadySentEarlierEmail);
                }
            }
        }

        /// <summary>
        /// Sends a synchronous test mail from the given config's default sender to that same
        /// address, using the given settings rather than the running line's.
        /// </summary>
        public string TestEmail(EmailConfig config){
            SmtpClient smtpClient = emailExtensionHelper.GetConfiguredSmtpClient(config);
            try {
                // When no local IP address is found, the loopback address is put in the test body
                // instead.
                var ipAddress = IPAddressInfo.GetIpAddress() ?? "127.0.0.1";
                MailMessage preparedEmail = new MailMessage(config.DefaultSenderAddress, config.DefaultSenderAddress,
                    "Contoso PBX - Testing e-mail provider",
                    Constants.GetTestEmailBody(config.ID, ipAddress, emailExtensionHelper.GetDefaultPort(), emailConfig.NumberOfSentMessages + 1)) {
                        SubjectEncoding = System.Text.Encoding.UTF8,
                        BodyEncoding = System.Text.Encoding.UTF8,
                        IsBodyHtml = true,
                    };

                smtpClient.Send(preparedEmail);

                // The counter of the running line is increased even when a different config object
                // was tested.
                emailConfig.NumberOfSentMessages += 1;
                // The settings tested are the ones that work, not the running line's own.
                config.SetIsValidSmtPtoTrue();
                // Only the stored line saves its config: a line tested before it is saved, or while
                // it is not running, leaves the stored one as it was.
                if (ReferenceEquals(emailConfigstore.Get(emailConfig.ID), emailConfig))
                    emailConfigstore.Modify(emailConfig);
                logger.LogWithCode(LogCodes.InfoSMTPServerTestSuccess, config.ID, config.SMTPServerName, config.SSLType, config.AuthenticationType, config.Port);
                return "Success";
            }
            catch (SmtpException smtpEx){
                string smtpStatusMessage = emailExtensionHelper.GetSMTPStatusMessageFromCode(smtpEx.StatusCode);
                logger.LogWithCode(LogCodes.WarnSMTPTestError, config.ID, smtpEx.StatusCode.ToString(), smtpStatusMessage);
                // An SMTP failure returns the readable status text; any other failure returns
                // "Unsuccess".
                return smtpStatusMessage;
            }
            catch (Exception) {
                logger.LogWithCode(LogCodes.DebugSMTPServerTestFail, config.ID);
                return "Unsuccess";
            }
        }

        /// <summary>
        /// Both timers are unsubscribed and disposed on finalization, since the class does not
        /// implement IDisposable.
        /// </summary>
        ~EmailExtension()
        {
            if (getFromResendCollectionTimer != null) {
                getFromResendCollectionTimer.Elapsed -= getFromResendCollectionTimer_Elapsed;
                getFromResendCollectionTimer.Dispose();
            }

            if (stateCheckerTimer != null) {
                stateCheckerTimer.Elapsed -= StateCheckerTimerOnElapsed;
                stateCheckerTimer.Dispose();
            }
        }
    }
}
