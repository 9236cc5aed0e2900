/*
 * Plays an audio file into a call that is already in progress. The base class finds the file and
 * calls InitPlayer. InitPlayer builds a playback object, routes it through a MediaConnector into a
 * PhoneCallAudioSender attached to the call, and starts it. When playback stops by itself the
 * command completes. OnCleanUp then unsubscribes, stops, disconnects and disposes the three media
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.GartaTor.Commands.Common;
using System.Timers;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using System.IO;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    class ApiExtensionPlayCommand : AbstractPlayCommand
    {
        private MediaConnector mediaConnector;

        private PhoneCallAudioSender sender;
        private AudioStreamPlayback _audioPlayer;

        public ApiExtensionPlayCommand() : base() 
        {
        }

        public override string Description
        {
            get { return "Plays an audio file (local or downloaded from URL) when an API extension call is in progress."; }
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
            get { return new List<ResponseCodes>() {}; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // Rejects a missing context or call with InappropriateCommand before the base class
            // opens the file, because InitPlayer attaches the sender to context.Call.
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, Name);
            }

            return base.OnStarted(context);
        }

        protected override bool InitPlayer(FileStream stream, string fileName, CommandContext context)
        {
            string error;

            _audioPlayer = CreatePlayerFromFile(stream, fileName, out error);

            // A null player means CreatePlayerFromFile refused the extension or could not parse
            // the file. Its error text is reported and the command completes. Returning false also
            // stops the base class from arming its timeout timer.
            if (_audioPlayer == null)
            {
                OnErrorOccured(new CommandResult(ResponseCodes.InvalidParameter, error, "Play"), null);
                OnCompleted();
                return false;
            }

            sender = new PhoneCallAudioSender();

            mediaConnector = new MediaConnector();
            // The player is connected to the sender and its Stopped handler subscribed before
            // Start, so playback and its stop event only happen once the whole pipeline is wired.
            mediaConnector.Connect(_audioPlayer, sender);

            _audioPlayer.Stopped += new EventHandler<EventArgs>(AudioStopped);

            sender.AttachToCall(context.Call);

            _audioPlayer.Start();

            return true;

        }

        /// <summary>
        /// Completes the command when playback ends, for example when a non-repeating file reaches
        /// its end.
        /// </summary>
        private void AudioStopped(object sender, EventArgs e)
        {
            OnCompleted();
        }

        protected override void OnCleanUp()
        {
            base.OnCleanUp();
            // mediaConnector is only assigned after a player was created, so it also serves as the
            // sign that _audioPlayer and sender exist and need teardown.
            if (mediaConnector != null)
            {
                _audioPlayer.Stopped -= new EventHandler<EventArgs>(AudioStopped);
                _audioPlayer.Stop();
                mediaConnector.Disconnect(_audioPlayer, sender);

                sender.Dispose();
                _audioPlayer.Dispose();
                mediaConnector.Dispose();
            }
        }
    }
}
