/*
 * Runs one voicemail session on a PBX call: it answers the ringing call, then, once in call,
 * chooses a play or record command from the peer call's routing history and starts it. The command
 * raises Completed when its script or the call ends. The handler then sends a message summary
 * notification for the command's user, detaches from the command and the call, and raises its own
 * Completed.
 */
namespace RennoMex
{
    using System;

    using Ozeki.VoIP;
    using Ozeki.VoIP.PBX;
    using Ozeki.VoIP.PBX.Services;

    using VeltaBex.Config.Voicemail;
    using VeltaBex.Subscription;

    using GarmeNia.ServiceLocator;

    internal class VoiceMailCallHandler
    {
        /// <summary>
        /// The configured behaviour is compared with == (case-sensitive), so any non-empty value
        /// other than playBehaviour leads to recording.
        /// </summary>
        private const string recordBehaviour = "Record";
        private const string playBehaviour = "Play";

        private IPBXCall pbxCall;
        private IVoiceMailCommand voiceMailCommand;
        private string voiceMailRootPath;
        private readonly ICallManager callManager;
        private readonly IMessageSummaryManager msgSummaryManager;
        private VoiceMailFileFormatType voicemailFormatType;
        private int minimum_record_length_in_seconds;
        private bool sendInEmail;
        private readonly VoiceMailConfig config;

        private readonly string voiceMailAdditionalExtension;

        private readonly string voiceMailBehaviour;

        private readonly bool isTransferred;

        /// <summary>
        /// Mailbox target on the record path, used when no additional extension is set.
        /// </summary>
        private string lastNumber;

        public event EventHandler Completed;

        public VoiceMailCallHandler(VoiceMailConfig config, IPBXCall pbxCall, string lastNumber, string voiceMailRootPath, VoiceMailFileFormatType voicemailFileFormatType, int minimum_record_length_in_seconds, bool sendInEmail, string additionalExtension, string voiceMailBehaviour, bool isTransferred)
        {
            this.voiceMailRootPath = voiceMailRootPath;
            this.voicemailFormatType = voicemailFileFormatType;
            this.minimum_record_length_in_seconds = minimum_record_length_in_seconds;
            this.sendInEmail = sendInEmail;
            this.config = config;

            this.voiceMailAdditionalExtension = additionalExtension;
            this.voiceMailBehaviour = voiceMailBehaviour;
            this.isTransferred = isTransferred;

            this.lastNumber = lastNumber;

            this.callManager = ServiceLocator.GetService<ICallManager>();
            this.msgSummaryManager = ServiceLocator.GetService<IMessageSummaryManager>();
            this.pbxCall = pbxCall;
            this.pbxCall.CallStateChanged += this.call_CallStateChanged;
        }

        void call_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            // The voicemail answers a ringing call itself; the command starts once it is in call.
            if (e.State.IsRinging())
            {
                pbxCall.Answer();
            }
            else if (e.State == CallState.InCall)
            {
                // Without the peer leg there is no target or caller to work out, so the event is
                // ignored and the handler stays subscribed.
                IBaseCall otherCall = callManager.SessionContainer.GetOtherCall(pbxCall);
                if (otherCall == null)
                {
                    return;
                }

                string voiceMailTarget;

                var routingHistory = callManager.GetRoutingHistory(otherCall.CallID);

                string usedBehaviour = this.voiceMailBehaviour;
                // A single routing entry on a non-transferred call defaults to Play, and any other
                // history defaults to Record. For example, with a count of 1, no configured
                // behaviour and no additional extension, the handler plays
                // otherCall.Owner.ExtensionID's box. With a count of 2, it records into
                // lastNumber's box.
                if (routingHistory.Count == 1 && !this.isTransferred)
                {
                    if (string.IsNullOrEmpty(this.voiceMailBehaviour))
                    {
                        usedBehaviour = playBehaviour;
                    }

                    voiceMailTarget = !string.IsNullOrEmpty(this.voiceMailAdditionalExtension) ? this.voiceMailAdditionalExtension : otherCall.Owner.ExtensionID;
                }
                else
                {
                    if (string.IsNullOrEmpty(this.voiceMailBehaviour))
                    {
                        usedBehaviour = recordBehaviour;
                    }

                    voiceMailTarget = !string.IsNullOrEmpty(this.voiceMailAdditionalExtension) ? this.voiceMailAdditionalExtension : this.lastNumber;
                }

                // A non-empty configured behaviour overrides both defaults, whichever branch ran.
                if (usedBehaviour == playBehaviour)
                {
                    voiceMailCommand = new VoiceMailPlayCommand(this.config.PlayGartator, pbxCall, this.voiceMailRootPath, voiceMailTarget);
                    voiceMailCommand.Completed += this.voiceMailCommand_Completed;
                    voiceMailCommand.Execute();
                }
                else
                {
                    // voiceMailTarget picks the mailbox through the user looked up by device id,
                    // while the peer's extension becomes the caller part of the saved file name.
                    voiceMailCommand = new VoiceMailRecordCommand(config, pbxCall, this.voiceMailRootPath, voiceMailTarget, otherCall.Owner.ExtensionID, voicemailFormatType, minimum_record_length_in_seconds, this.sendInEmail);
                    voiceMailCommand.Completed += this.voiceMailCommand_Completed;
                    voiceMailCommand.Execute();
                }
            }
        }

        private void voiceMailCommand_Completed(object sender, EventArgs e)
        {
            IVoiceMailCommand command = sender as IVoiceMailCommand;
            if (command != null)
            {
                this.msgSummaryManager.SendNotification(command.ExtensionUserName);
                command.Completed -= voiceMailCommand_Completed;
            }

            // Detaching here stops later state changes on the same call from starting a second
            // command.
            pbxCall.CallStateChanged -= call_CallStateChanged;
            var handler = this.Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
