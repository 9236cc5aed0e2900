using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.Voicemail;
using GarmeNia;
using RennoMex.Log;
using System.Collections.Generic;
using System;

namespace RennoMex
{
    /// <summary>
    /// Construction result of a VoiceMailExtension. It stays Init only while the constructor is
    /// running.
    /// </summary>
    public enum VoiceMailState
    {
        Init = 0,
        Failed = 1,
        Succeeded = 2
    }

    public interface IVoiceMailExtension : IExtension
    {
        VoiceMailState State { get; }
    }

    /// <summary>
    /// Class VoiceMailExtension
    /// Representing a particular voicemail extension in the PBX
    /// </summary>
    class VoiceMailExtension : IVoiceMailExtension
    {
        #region Public Fields
        public const string TypeName = "Voicemail";
        #endregion

        #region Private Fields

        /// <summary>
        /// A VoiceMailExt parameter with this value means the mailbox is taken from the dialed
        /// number.
        /// </summary>
        private const string Dialed = "Dialed";

        List<VoiceMailCallHandler> voiceMailCallHandlers;

        private string voiceMailRootPath;
        private VoiceMailFileFormatType voicemailFormatType;

        private ILog logger;

        // minimum length of the voice mail that should be saved in seconds
        private int minimum_record_length_in_seconds;
        object sync;

        private bool enabled;
        private bool sendInEmail;

        private VoiceMailConfig config;
        #endregion

        #region Public methods

        public VoiceMailState State { get; private set; }

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="VoiceMailExtension"/> class.
        /// </summary>
        public VoiceMailExtension(string id, VoiceMailConfig config)
        {
            // Set first so that a constructor failure leaves State as Failed rather than unset.
            State = VoiceMailState.Init;
            try
            {
                // sync must exist before Modify, which locks on it.
                sync = new object();
                this.ExtensionID = id;
                // logger is assigned before Modify, so the catch block can log if Modify throws.
                logger = LogManager.GetLogger(string.Format("Extension.Voicemail.{0}", id));
                Modify(config);
                this.config = config;
                voiceMailCallHandlers = new List<VoiceMailCallHandler>();
                State = VoiceMailState.Succeeded;
                logger.LogWithCode(LogCodes.InfoVoiceMailInitialized);
            }
            catch (Exception ex)
            {
                State = VoiceMailState.Failed;
                logger.LogWithCode(LogCodes.ErrorCannotInitializedVoiceMail, ex.Message);
            }
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Called when a call handler has finished; removes it from the active handlers.
        /// </summary>
        /// <param name="sender">the completed VoiceMailCallHandler</param>
        /// <param name="e">event arguments</param>
        private void HandlerCompleted(object sender, EventArgs e)
        {
            // Runs when a handler finishes. It removes the handler under sync, as OnCalled adds
            // under sync.
            VoiceMailCallHandler vmCallHandler = (VoiceMailCallHandler)sender;
            lock (sync)
            {
                voiceMailCallHandlers.Remove(vmCallHandler);
            }
        }

        /// <summary>
        /// OnMessageReceived
        /// </summary>
        /// <param name="message"></param>
        public void OnMessageReceived(Ozeki.VoIP.Message message)
        {
        }

        /// <summary>
        /// ExtensionID
        /// returns the extension id
        /// </summary>
        public string ExtensionID { get; private set; }

        /// <summary>
        /// Type
        /// returns the type of the extension
        /// </summary>
        public string Type
        {
            get { return TypeName; }
        }
        #endregion
        #region IncomingCall

        public void OnCalled(Ozeki.VoIP.PBX.IPBXCall call, Ozeki.VoIP.PBX.IncomingCallParams callParams)
        {
            // Checked outside the lock, so a concurrent Modify may flip the flag just after this
            // read.
            if (!enabled)
            {
                call.Reject();
                return;
            }

            // Lock so that the settings passed to the handler all come from one Modify and are not
            // mixed with a concurrent update.
            lock (sync)
            {
                string extension = null;
                string behaviour = null;

                if (callParams.AdditionalParameters.ContainsKey("VoiceMailExt"))
                {
                    extension = callParams.AdditionalParameters["VoiceMailExt"];
                }
                // the extension is specified from the dial number
                if (extension == Dialed)
                {
                    extension = call.DialInfo.Dialed;
                }
                if (callParams.AdditionalParameters.ContainsKey("VoiceMailBehaviour"))
                {
                    behaviour = callParams.AdditionalParameters["VoiceMailBehaviour"];
                }
                // An empty string, not null, when the call did not come from another destination.
                string originalCaller = (callParams.PrevDestination != null) ? callParams.PrevDestination.ExtensionID : "";

                // The handler runs on its own; this method only tracks it until Completed fires.
                VoiceMailCallHandler vmCallHandler = new VoiceMailCallHandler(config, call, originalCaller, voiceMailRootPath, voicemailFormatType, minimum_record_length_in_seconds, sendInEmail, extension, behaviour, callParams.IsTransferredCall);
                voiceMailCallHandlers.Add(vmCallHandler);
                // The handler is subscribed after being added to the list, so it is in the list
                // before Completed can remove it.
                vmCallHandler.Completed += HandlerCompleted;
            }
        }
        #endregion

        #region Configs
        /// <summary>
        /// Copies all settings from newConfig under the lock, including Enabled, so config changes
        /// reach later calls without re-creating the extension.
        /// </summary>
        internal void Modify(VoiceMailConfig newConfig)
        {
            lock (sync)
            {
                enabled = newConfig.Enabled;
                voiceMailRootPath = newConfig.MessageRootPath;
                voicemailFormatType = newConfig.VoicemailFormatType;
                sendInEmail = newConfig.SendInEmail;
                minimum_record_length_in_seconds = newConfig.MinimumRecordLengthInSeconds;
                this.config = newConfig;
            }
        }
        #endregion

    }
}
