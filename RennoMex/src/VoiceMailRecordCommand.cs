namespace RennoMex
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Ozeki.VoIP;
    using Ozeki.VoIP.PBX;
    using Ozeki.VoIP.PBX.Services;

    using VeltaBex;
    using VeltaBex.Config.Voicemail;
    using VeltaBex.GUI.User;
    using VeltaBex.Message;
    using VeltaBex.Message.Email;
    using VeltaBex.Message.MessageTemplate;
    using VeltaBex.MessageQueue;
    using VeltaBex.GartaTor;
    using VeltaBex.GartaTor.Notifications;

    using GarmeNia;
    using GarmeNia.ServiceLocator;

    using log4net;
    using RennoMex.Log;

    /// <summary>
    /// Voice Mail record command
    /// </summary>
    internal class VoiceMailRecordCommand : IVoiceMailCommand
    {
        /// <summary>
        /// Event fired when command execution has completed. It means that the executing of the command is cancelled or 
        /// the GartaTor script finished or the call ended.
        /// </summary>
        public event EventHandler Completed;

        /// <summary>
        /// Extension voice mail path
        /// </summary>
        private readonly string extensionVoiceMailPath;

        /// <summary>
        /// Greeting message path
        /// </summary>
        private readonly string greetingMessage;

        /// <summary>
        /// Message manager to send message to administrator to e-mail
        /// </summary>
        private readonly IMessageQueueManager messageManager;

        /// <summary>
        /// User config store
        /// </summary>
        private readonly IUserConfigStore userConfigStore;

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILog logger;

        /// <summary>
        /// GartaTor engine object
        /// </summary>
        private readonly GartaTorEngine gartaTorEngine;

        /// <summary>
        /// PBX call
        /// </summary>
        private readonly IPBXCall pbxCall;

        /// <summary>
        /// Voice mail config
        /// </summary>
        private readonly VoiceMailConfig voiceMailConfig;

        /// <summary>
        /// Call manager
        /// </summary>
        private readonly ICallManager callManager;

        /// <summary>
        /// User's account config
        /// </summary>
        private readonly UserConfig userConfig;

        /// <summary>
        /// Temporary file name to write -> WAV CODEC
        /// </summary>
        private string tempFileName;

        /// <summary>
        /// Caller's id
        /// </summary>
        private readonly string from;

        /// <summary>
        /// Min length for saving voice mail
        /// </summary>
        private readonly int minLength;

        /// <summary>
        /// Current date
        /// </summary>
        private string currentDate;

        /// <summary>
        /// Indicates if the attachment has to send in email
        /// </summary>
        private readonly bool sendInEmail;

        /// <summary>
        /// Length of the record
        /// </summary>
        private int recordDuration = 0;

        /// <summary>
        /// Gets the voice mail file format
        /// </summary>
        public VoiceMailFileFormatType VoicemailFormatType { get; private set; }

        /// <summary>
        /// Gets Extension's user name
        /// </summary>
        public string ExtensionUserName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VoiceMailRecordCommand"/> class.
        /// </summary>
        /// <param name="config">
        /// Plugin config
        /// </param>
        /// <param name="call">
        /// Call object
        /// </param>
        /// <param name="voiceMailRootPath">
        /// Root path for voice mails
        /// </param>
        /// <param name="originalCallee">
        /// Callee number
        /// </param>
        /// <param name="originalCaller">
        /// Caller number
        /// </param>
        /// <param name="voicemailFileFormatType">Voice mail file format param</param>
        /// <param name="minLength">
        /// Minimum length of voice mail
        /// </param>
        /// <param name="sendInEmail">
        /// Indicates if the attachment has to send in email
        /// </param>
        public VoiceMailRecordCommand(VoiceMailConfig config, IPBXCall call, string voiceMailRootPath, string originalCallee, string originalCaller, VoiceMailFileFormatType voicemailFileFormatType, int minLength, bool sendInEmail)
        {
            this.logger = LogManager.GetLogger("Extension.Voicemail." + call.Owner.ExtensionID);

            this.voiceMailConfig = config;
            this.callManager = ServiceLocator.GetService<ICallManager>();
            this.messageManager = ServiceLocator.GetService<IMessageQueueManager>();
            this.userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            this.sendInEmail = sendInEmail;
            this.VoicemailFormatType = voicemailFileFormatType;

            this.userConfig = this.userConfigStore.GetUserByDeviceId(originalCallee);
            this.ExtensionUserName = null == this.userConfig ? originalCallee : this.userConfig.Username;
            this.from = originalCaller;
            this.minLength = minLength;

            this.extensionVoiceMailPath = VoiceMailHelper.GetNewMessagesPath(this.ExtensionUserName, voiceMailRootPath);
            this.greetingMessage = VoiceMailHelper.GetGreetingMessageFileName(this.ExtensionUserName, voiceMailRootPath);

            var context = new CommandContext(call);

            this.gartaTorEngine = new GartaTorEngine(context);
            this.gartaTorEngine.Completed += this.GartaTorEngineOnCompleted;
            this.gartaTorEngine.ErrorOccured += this.GartaTorEngineOnErrorOccured;
            this.gartaTorEngine.NotificationSent += this.GartaTorEngineOnNotificationSent;

            this.pbxCall = call;
            this.pbxCall.CallStateChanged += this.CallStateChanged;
        }

        /// <summary>
        /// Starts the command execution
        /// </summary>
        public void Execute()
        {
            // The temp path and timestamp are made here, not in the constructor; SaveFile refuses
            // to run while either is null.
            this.logger.LogWithCode(LogCodes.DebugRecordingMessage, this.from, this.ExtensionUserName);

            this.tempFileName = Path.GetTempFileName();
            // Minute precision; the random suffix in SaveFile keeps two messages in the same
            // minute from clashing.
            this.currentDate = DateTime.Now.ToString("yyyy-MM-dd-HH-mm");

            var playback = this.ParseParameters();
            this.gartaTorEngine.RunBatch(playback);
        }

        /// <summary>
        /// Called if the status of call changes
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">State received</param>
        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (e.State.IsCallEnded())
            {
                this.OnCompleted();
            }
        }

        /// <summary>
        /// Raised by the GartaTor Engine if there is an execution error
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Argument of error</param>
        private void GartaTorEngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            this.logger.WarnFormat("GartaTor execution error: {0}, {1}", e.CommandResult.Code, e.CommandResult.Message);
        }

        /// <summary>
        /// Raised by the GartaTor Engine if execution completed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">Argument of completed event</param>
        private void GartaTorEngineOnCompleted(object sender, EventArgs eventArgs)
        {
            this.OnCompleted();
        }

        /// <summary>
        /// Raised by the GartaTor Engine if a notification is sent during the execution
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Argument of notification</param>
        private void GartaTorEngineOnNotificationSent(object sender, NotificationEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            var recordCompletedNotif = e.Notification as RecordCompletedNotification;
            if (recordCompletedNotif != null)
            {
                // Only the last RecordCompletedNotification counts; recordDuration stays 0 if none
                // arrives, so the message is not saved unless the minimum length is 0 or less.
                this.recordDuration = recordCompletedNotif.Duration;
            }
        }

        /// <summary>
        /// Parses the parameters to playback for the GartaTor script
        /// </summary>
        /// <returns>Playback XML string</returns>
        private string ParseParameters()
        {
            string playback = this.voiceMailConfig.RecordGartator;

            // Priority: the user's own greeting file, then configured TTS text, then a configured
            // sound file; otherwise the placeholder is removed.
            if (File.Exists(this.greetingMessage))
            {
                // Paths are placed into the script without escaping, so characters such
                // as '<' or '&' would break the XML.
                playback = playback.Replace("$greetingmessagemode", string.Format("<Play>{0}</Play>", this.greetingMessage));
            }
            else if (this.voiceMailConfig.GreetingMessageBehaviour == GreetingMessageBehaviour.TextToSpeech && !string.IsNullOrEmpty(this.voiceMailConfig.TTSGreetingText))
            {
                playback = playback.Replace("$greetingmessagemode", string.Format("<Speak>{0}</Speak>", System.Security.SecurityElement.Escape(this.voiceMailConfig.TTSGreetingText)));
            }
            else if (this.voiceMailConfig.GreetingMessageBehaviour == GreetingMessageBehaviour.SoundFile && !string.IsNullOrEmpty(this.voiceMailConfig.GreetingMessageSoundFile) && File.Exists(this.voiceMailConfig.GreetingMessageSoundFile))
            {
                playback = playback.Replace("$greetingmessagemode", string.Format("<Play>{0}</Play>", this.voiceMailConfig.GreetingMessageSoundFile));
            }
            else
            {
                playback = playback.Replace("$greetingmessagemode", "");
            }

            this.gartaTorEngine.SetVar("callee", this.ExtensionUserName);
            this.gartaTorEngine.SetVar("user", this.ExtensionUserName);
            this.gartaTorEngine.SetVar("userfullname", null == this.userConfig ? this.ExtensionUserName : this.userConfig.ContactDetails.FullName);
            this.gartaTorEngine.SetVar("useremail", null == this.userConfig ? this.ExtensionUserName : this.userConfig.ContactDetails.Email);
            // The script records into the temp file; OnCompleted copies it out and then deletes
            // it.
            this.gartaTorEngine.SetVar("recordpath", this.tempFileName);
            this.gartaTorEngine.SetVar("format", this.VoicemailFormatType.ToFileExtension());
            return playback;
        }

        /// <summary>
        /// This will send the file with e-mail if and only if the user's informations are correct
        /// </summary>
        /// <param name="attachmentFilePath">Path of the file</param>
        private void SendMailWithAttachment(string attachmentFilePath)
        {
            try
            {
                var systemExtension = this.pbxCall.Owner;
                // Only called when userConfig is non-null; ContactDetails is assumed to be
                // present.
                if (!string.IsNullOrEmpty(this.userConfig.ContactDetails.Email))
                {
                    // Send the file to the email account
                    EmailMessage outMessage = new EmailMessage(SystemExtension.Instance.ExtensionID, this.userConfig.ContactDetails.Email, null, null, 10, false, null);
                    // The template is identified by a fixed GUID string.
                    MessageTemplate msgTemplate = new MessageTemplate("FBF10B38-F022-454A-B1BE-15836318E8CA");
                    msgTemplate.SetParameterValue("from", this.from, null);

                    try
                    {
                        using (FileStream fileStream = new FileStream(attachmentFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            // Splitting on '\\' assumes Windows paths; it gives the same result as
                            // Path.GetFileName.
                            string[] fileName = attachmentFilePath.Split('\\');
                            string shortFileName = fileName[fileName.Length - 1];
                            string fileExtension = Path.GetExtension(shortFileName);

                            msgTemplate.SetParameterValue("filename", shortFileName, null);
                            msgTemplate.SetParameterValue("fileformat", fileExtension, null);
                            outMessage.AddAttachment(fileStream, shortFileName);
                        }

                        // The copy used for the attachment is deleted once it has been read into
                        // the message; if that fails, it is kept for manual sending.
                        this.DeleteTempFile(attachmentFilePath);
                    }
                    catch (AttachmentsOverSizedException)
                    {
                        // Attachment cannot send, keep the file for manual send
                        this.logger.LogWithCode(LogCodes.WarnCannotAddAttachmentOverSized);
                    }
                    catch (Exception)
                    {
                        // Attachment cannot send, keep the file for manual send
                        this.logger.LogWithCode(LogCodes.WarnCannotCreateAttachment, attachmentFilePath);
                    }

                    // The e-mail is queued even when no attachment could be added, so the owner is
                    // still told about the message.
                    msgTemplate.SetMessageParameterValues(outMessage);
                    {
                        SystemMessage msg = new SystemMessage(outMessage, msgTemplate);
                        this.messageManager.EnqueueMessage(msg);
                    }
                }
                else
                {
                    // This user did not set any email address, the new voice mail would send to administrator with attachment
                    string adminAddress = string.Empty;
                    // Without an owner address the "admin" user is told instead; if that has no
                    // address either, nothing is sent.
                    var adminConfig = this.userConfigStore.Get("admin");
                    if (null != adminConfig)
                    {
                        adminAddress = adminConfig.ContactDetails.Email;
                    }

                    if (string.IsNullOrEmpty(adminAddress))
                    {
                        return;
                    }

                    EmailMessage outMessage = new EmailMessage(
                        systemExtension,
                        null,
                        adminAddress,
                        "No e-mail address has been set to ’" + this.userConfig.Username + "’ for forwarding the Voicemail attachment. Please set an e-mail address to enable ’" + this.userConfig.Username + "’ to get missed calls in the e-mail attachment.",
                        "New Voicemail message, without configured e-mail address",
                        10,
                        false,
                        null);

                    this.messageManager.EnqueueMessage(outMessage);
                }
            }
            catch (Exception)
            {
                this.logger.LogWithCode(LogCodes.WarnCannotSendVoiceMailInEmail);
            }
        }

        /// <summary>
        /// Saves the file
        /// </summary>
        /// <returns>returns with the saved file path</returns>
        private string SaveFile()
        {
            try
            {
                if (this.tempFileName == null || this.currentDate == null)
                {
                    this.logger.LogWithCode(LogCodes.WarnCannotSaveFile);
                    return "";
                }

                if (!Directory.Exists(this.extensionVoiceMailPath))
                {
                    Directory.CreateDirectory(extensionVoiceMailPath);
                }

                // Example: "2024-01-31-14-05_100_3f2a9c1e.wav"; the caller part is cleaned of
                // invalid characters, and the parts are joined by '_', which CreateMessagesObject
                // splits on.
                string attachmentFileName = string.Format("{0}_{1}_{2}." + VoicemailFormatType.ToFileExtension(), currentDate, ToFileNamePart(from), Guid.NewGuid().ToString("N").Substring(0, 8));
                string savedFile = Path.Combine(extensionVoiceMailPath, attachmentFileName);
                string attachmentFile = "";
                try
                {
                    attachmentFile = extensionVoiceMailPath.Remove(extensionVoiceMailPath.Length - 3, 3) + "attachment\\";
                    if (!Directory.Exists(attachmentFile))
                    {
                        Directory.CreateDirectory(attachmentFile);
                    }

                    attachmentFile = Path.Combine(attachmentFile, attachmentFileName);
                    File.Copy(this.tempFileName, attachmentFile);
                }
                catch (Exception ex)
                {
                    // If the attachment copy fails, no attachment path is returned, so the
                    // saved message itself is kept.
                    attachmentFile = "";
                    // Cannot save the file for sending
                    this.logger.LogWithCode(LogCodes.ErrorInIOOperation, ex.Message);
                }

                // Copied, not moved, so the temp file stays until OnCompleted deletes it.
                File.Copy(this.tempFileName, savedFile);

                // The return value is the attachment copy, or "" if saving failed.
                return attachmentFile;
            }
            catch (Exception ex)
            {
                // Cannot save the file
                this.logger.LogWithCode(LogCodes.ErrorInIOOperation, ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Replaces characters that are not allowed in a file name
        /// </summary>
        /// <param name="value">Text to use as part of a file name</param>
        /// <returns>Text usable as part of a file name</returns>
        private static string ToFileNamePart(string value)
        {
            // Null or empty values are returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            char[] invalidChars = Path.GetInvalidFileNameChars();
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalidChars, chars[i]) >= 0)
                {
                    chars[i] = '-';
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// Delete given temp file
        /// </summary>
        /// <param name="fileName">Temp file name</param>
        private void DeleteTempFile(string fileName)
        {
            try
            {
                if (fileName == null)
                {
                    return;
                }

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                this.logger.LogWithCode(LogCodes.ErrorInIOOperation, ex.Message);
            }
        }

        /// <summary>
        /// Called when the command execution is complete
        /// </summary>
        private void OnCompleted()
        {
            // The handler is removed first so the HangUp below does not re-enter.
            this.pbxCall.CallStateChanged -= this.CallStateChanged;
            if (this.pbxCall.CallState.IsRinging())
            {
                this.pbxCall.Reject();
            }
            else if (!this.pbxCall.CallState.IsCallEnded())
            {
                this.pbxCall.HangUp();
            }

            this.gartaTorEngine.Cancel();

            // Duration and minLength must use the same unit; with minLength 0, even a 0-length
            // recording is saved.
            if (this.recordDuration >= this.minLength)
            {
                string filePath = this.SaveFile();

                // Without a user config there is no e-mail, and the attachment copy is removed at
                // once.
                if (this.sendInEmail && this.userConfig != null)
                {
                    this.SendMailWithAttachment(filePath);
                }

                this.DeleteTempFile(filePath);
            }
            else
            {
                this.logger.InfoFormat("File duration did not reached {0}, it is {1}, record not saved", this.minLength, this.recordDuration);
            }


            // The temp file is removed whether or not it was saved, so it does not build up in the
            // temp folder.
            this.DeleteTempFile(tempFileName);
            var handler = this.Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
