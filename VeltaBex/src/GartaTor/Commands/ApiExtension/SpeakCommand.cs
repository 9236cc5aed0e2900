/*
 * Speaks Text into the command's call with a text-to-speech source. The source is created for the
 * requested Language and Voice and connected to an audio sender attached to the call. OnStarted
 * returns Ok at once while speech plays. The Stopped event completes the command when the text
 * finishes. OnCleanUp stops playback early and disposes the media parts if they were created.
 */
using System.Collections.Generic;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX;
using VeltaBex.Media;
using GarmeNia.ServiceLocator;
using System;
using Ozeki.VoIP;
using Ozeki.Media;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    [GartatorCommand]
    public class SpeakCommand : AbstractCommand
    {
        private MediaConnector mediaConnector;
        private PhoneCallAudioSender sender;
        private TextToSpeech speech;

        /// <summary>
        /// Text that the text-to-speech engine will read.
        /// </summary>
        [HttpParam("Text that the text-to-speech engine will read.", "Hello world", true, true)]
        public String Text { get; set; }

        /// <summary>
        /// Language of the read text.
        /// </summary>
        [HttpParam("Select the language of the read text from the installed text-to-speech packages.", "en-us")]
        public String Language { get; set; }

        /// <summary>
        /// Voice of the read text.
        /// </summary>
        [HttpParam("Select the voice of the read text from the installed text-to-speech packages.", "Microsoft Anna")]
        public String Voice { get; set; }

        public override string Name
        {
            get { return "Speak"; }
        }

        public override string Description
        {
            get
            {
                return
                    "Reads a text message with the text-to-speech engine to the other party of the current API extension call.";
            }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return true; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // Without a call nothing is created, which leaves mediaConnector null for OnCleanUp.
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, Name);
            }
            InnerCommandContext = context;
            // The factory picks the engine from the requested Language and Voice. Either may be
            // null when omitted.
            speech = SpeechFactory.CreateTextToSpeech(Language, Voice);
            sender = new PhoneCallAudioSender();
            mediaConnector = new MediaConnector();
            mediaConnector.Connect(speech, sender);
            // Subscribed before the sender is attached and the text is started, so the stop at the
            // end of playback is not missed.
            speech.Stopped += SpeechOnStopped;
            sender.AttachToCall(context.Call);
            speech.AddAndStartText(Text);
            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Completion is driven only by the end of speech, so the command stays running until the
        /// whole text has been read.
        /// </summary>
        private void SpeechOnStopped(object sender, EventArgs e)
        {
            OnCompleted();
        }

        protected override void OnCleanUp()
        {
            // mediaConnector is set only once OnStarted got past its checks, so null here means
            // there is nothing to release.
            if (mediaConnector != null)
            {
                // Unsubscribing before Stop keeps an early stop during cleanup from also reporting
                // the command as completed.
                speech.Stopped -= SpeechOnStopped;
                speech.Stop();
                mediaConnector.Disconnect(speech, sender);
                sender.Dispose();
                speech.Dispose();
                mediaConnector.Dispose();
            }
        }
    }
}
