namespace RennoMex
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Ozeki.VoIP;
    using Ozeki.VoIP.PBX;

    using VeltaBex;
    using VeltaBex.Config.Voicemail;
    using VeltaBex.GUI.User;
    using VeltaBex.GartaTor;
    using VeltaBex.GartaTor.Notifications;

    using GarmeNia;
    using GarmeNia.ServiceLocator;

    using log4net;
    using RennoMex.Log;

    /// <summary>
    /// Command for playing voice mail
    /// </summary>
    internal class VoiceMailPlayCommand : IVoiceMailCommand
    {
        /// <summary>
        /// Event fired when command execution has completed. It means that the executing of the command is cancelled or 
        /// the GartaTor script finished or the call ended.
        /// </summary>
        public event EventHandler Completed;

        /// <summary>
        /// GartaTor script
        /// </summary>
        private readonly string playGartator;

        /// <summary>
        /// Root path of voice mails
        /// </summary>
        private readonly string rootPath;

        /// <summary>
        /// Caller
        /// </summary>
        private readonly string from;

        /// <summary>
        /// PBX Call
        /// </summary>
        private readonly IPBXCall pbxCall;

        /// <summary>
        /// User config store
        /// </summary>
        private readonly IUserConfigStore userConfigStore;

        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILog logger;

        /// <summary>
        /// New messages path
        /// </summary>
        private readonly string newMessagesPath;

        /// <summary>
        /// Old messages path
        /// </summary>
        private readonly string oldMessagesPath;

        /// <summary>
        /// GartaTor engine object
        /// </summary>
        private readonly GartaTorEngine gartaTorEngine;

        /// <summary>
        /// User's account config
        /// </summary>
        private readonly UserConfig userConfig;

        /// <summary>
        /// Number of messages in new folder
        /// </summary>
        private int messageCount;

        /// <summary>
        /// Gets Extension's user name
        /// </summary>
        public string ExtensionUserName { get; private set; }

        /// <summary>
        /// Gets number of messages in the Extension's new messages folder
        /// </summary>
        public int MessageCount
        {
            // Stays 0 until the public GetMessages has run.
            get
            {
                return this.messageCount;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VoiceMailPlayCommand"/> class.
        /// </summary>
        /// <param name="gartator">
        /// GartaTor script
        /// </param>
        /// <param name="call">
        /// Pbx call
        /// </param>
        /// <param name="voiceMailRootPath">
        /// Root path for voice mails
        /// </param>
        /// <param name="originalCaller">
        /// Caller number
        /// </param>
        public VoiceMailPlayCommand(string gartator, IPBXCall call, string voiceMailRootPath, string originalCaller)
        {
            // One logger per extension, for example "Extension.Voicemail.100", so each owner's
            // activity can be filtered.
            this.logger = LogManager.GetLogger("Extension.Voicemail." + call.Owner.ExtensionID);
            this.userConfigStore = ServiceLocator.GetService<IUserConfigStore>();

            this.pbxCall = call;
            this.pbxCall.CallStateChanged += this.CallStateChanged;

            this.playGartator = gartator;
            // An unknown device falls back to the raw number as the user name, which also names
            // the folder.
            this.userConfig = this.userConfigStore.GetUserByDeviceId(originalCaller);
            this.ExtensionUserName = null == this.userConfig ? originalCaller : this.userConfig.Username;
            this.from = originalCaller;

            this.rootPath = voiceMailRootPath;
            this.newMessagesPath = VoiceMailHelper.GetNewMessagesPath(this.ExtensionUserName, voiceMailRootPath);
            this.oldMessagesPath = VoiceMailHelper.GetOldMessagesPath(this.ExtensionUserName, voiceMailRootPath);
            var context = new CommandContext(call);

            this.gartaTorEngine = new GartaTorEngine(context);
            this.gartaTorEngine.Completed += this.GartaTorEngineOnCompleted;
            this.gartaTorEngine.ErrorOccured += this.GartaTorEngineOnErrorOccured;
        }

        /// <summary>
        /// Raised by the GartaTorEngine if there is an execution error
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Error args</param>
        private void GartaTorEngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            this.logger.WarnFormat("GartaTor execution error: {0}, {1}", e.CommandResult.Code, e.CommandResult.Message);
        }

        /// <summary>
        /// Raised if the GartaTor has completed its exectution
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">Arguments</param>
        private void GartaTorEngineOnCompleted(object sender, EventArgs eventArgs)
        {
            this.OnCompleted();
        }

        /// <summary>
        /// List messages of extension's new message folder
        /// </summary>
        /// <returns>List of path of voice mail messages</returns>
        public List<string> GetMessages()
        {
            List<string> files = new List<string>();
            if (!Directory.Exists(this.newMessagesPath))
            {
                return files;
            }

            // Only .wav and .mp3 files count here, unlike the private GetMessages, which lists
            // every file.
            files.AddRange(VoiceMailHelper.GetVoiceMails(this.newMessagesPath));
            this.messageCount = files.Count;

            return files;
        }
        
        /// <summary>
        /// Starts the command execution
        /// </summary>
        public void Execute()
        {
            // Without a script nothing runs and Completed is never raised, so the call stays open
            // until it ends on its own.
            if (string.IsNullOrEmpty(this.playGartator))
            {
                return;
            }

            // Variables must be set before RunBatch, because the script reads them as it runs.
            this.ParseParameters();
            this.gartaTorEngine.RunBatch(this.playGartator);

            this.logger.LogWithCode(LogCodes.InfoPlayingMessage, this.ExtensionUserName);
        }

        /// <summary>
        /// Parses some required parameters for the GartaTor script
        /// </summary>
        private void ParseParameters()
        {
            List<string> newMessages = this.GetMessages(this.newMessagesPath);
            List<object> newMessageList = this.CreateMessagesObject(newMessages);

            List<string> oldMessages = this.GetMessages(this.oldMessagesPath);
            List<object> oldMessageList = this.CreateMessagesObject(oldMessages);

            this.gartaTorEngine.SetArray("oldvoicemails", oldMessageList);
            this.gartaTorEngine.SetArray("voicemails", newMessageList);
            // The count includes every file in the new folder, not only .wav and .mp3 files.
            this.gartaTorEngine.SetVar("messagecount", newMessages.Count.ToString());
            this.gartaTorEngine.SetVar("voicemailrootpath", this.rootPath);
            this.gartaTorEngine.SetVar("newmessagepath", this.newMessagesPath);
            this.gartaTorEngine.SetVar("oldmessagepath", this.oldMessagesPath);
            this.gartaTorEngine.SetVar("greetingmessage", VoiceMailHelper.GetGreetingMessageFileName(this.ExtensionUserName, this.rootPath));
            // The format is always given as "mp3", whatever format the recordings were saved in.
            this.gartaTorEngine.SetVar("format", VoiceMailFileFormatType.MP3.ToFileExtension());

            this.gartaTorEngine.SetVar("username", this.ExtensionUserName);
            this.gartaTorEngine.SetVar("userfullname", null == this.userConfig ? this.ExtensionUserName : this.userConfig.ContactDetails.FullName);
            // Without a user config the user name stands in for the full name and the e-mail
            // address.
            this.gartaTorEngine.SetVar("useremail", null == this.userConfig ? this.ExtensionUserName : this.userConfig.ContactDetails.Email);
            this.gartaTorEngine.SetVar("caller", from);
        }

        /// <summary>
        /// Gets message file list of directory
        /// </summary>
        /// <param name="path">Message file path</param>
        /// <returns>List of voice mail messages</returns>
        private List<string> GetMessages(string path)
        {
            try
            {
                // Any IO error, such as denied access, yields an empty list, so playback goes
                // ahead with no messages.
                return !Directory.Exists(path) ? new List<string>() : Directory.GetFiles(path).ToList();
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Creates a useable message information list to pass to GartaTor script
        /// </summary>
        /// <param name="messages">Filenames</param>
        /// <returns>Message information</returns>
        private List<object> CreateMessagesObject(IEnumerable<string> messages)
        {
            List<object> messageList = new List<object>();
            foreach (string messageFile in messages)
            {
                try
                {
                    // Getting the informations using the filename
                    var filename = Path.GetFileName(messageFile);
                    if (filename == null)
                    {
                        continue;
                    }

                    // Names are expected as date_caller_id.ext, as written by
                    // VoiceMailRecordCommand.SaveFile; any other shape is skipped.
                    string[] fileInformation = filename.Split('_');
                    if (fileInformation.Length != 3)
                    {
                        continue;
                    }

                    string time = fileInformation[0];
                    try
                    {
                        // "2024-01-31-14-05" becomes "2024.01.31 14:05"; if it has fewer than five
                        // parts, the IndexOutOfRange is swallowed and the raw text is kept.
                        string[] timeStrings = time.Split('-');
                        time = string.Format("{0}.{1}.{2} {3}:{4}", timeStrings[0], timeStrings[1], timeStrings[2], timeStrings[3], timeStrings[4]);
                    }
                    catch
                    {
                        // Ignored
                    }

                    string from = fileInformation[1];

                    // Adding information to list; the scripts read them as $item.message, $item.from
                    // and $item.date.
                    messageList.Add(new
                    {
                        message = messageFile, 
                        from = from, 
                        date = time
                    });
                }
                catch
                {
                }
            }

            return messageList;
        }

        /// <summary>
        /// Called when the stuatus of call changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">State args</param>
        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            // A hang-up by either side ends the command, even in the middle of the script.
            if (e.State.IsCallEnded())
            {
                this.OnCompleted();
            }
        }

        /// <summary>
        /// Called when the command execution is complete
        /// </summary>
        private void OnCompleted()
        {
            // The handler is removed first so the HangUp below does not re-enter through
            // CallStateChanged.
            this.pbxCall.CallStateChanged -= this.CallStateChanged;
            // A call still ringing has to be rejected, since only an answered call can be hung up.
            if (this.pbxCall.CallState.IsRinging())
            {
                this.pbxCall.Reject();
            }
            else if (!this.pbxCall.CallState.IsCallEnded())
            {
                this.pbxCall.HangUp();
            }

            // Cancel stops the script when the call ended first; when the script itself has
            // finished, this is an extra call on a done engine.
            this.gartaTorEngine.Cancel();

            EventHandler handler = this.Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
