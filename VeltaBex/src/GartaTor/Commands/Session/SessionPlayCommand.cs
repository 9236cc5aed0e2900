/*
 * Plays an audio file into an existing call for the chosen party, building on AbstractPlayCommand.
 * OnStarted validates Party and resolves the session, storing both in fields, then hands over to
 * the base command. InitPlayer, given the opened file stream, checks that the call is still in
 * progress, builds an AudioStreamPlayback, connects it as an audio sender for the party and starts
 * it. Completion is raised when playback stops, when the session reaches a completed state or on a
 * setup error, and OnCleanUp disconnects the player from the session.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using GarmeNia.Util.Concurrent;
using VeltaBex.GartaTor.Commands.Common;
using Ozeki.Media.MediaHandlers;
using Ozeki.Media;
using GarmeNia;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionPlayCommand : AbstractPlayCommand
    {
        [HttpParam("Which party will hear the played audio. It's value can be 'caller', 'callee' or 'all'.", "caller", false, false)]
        public string Party { get; set; }

        [HttpParam("ID of the call to play audio file. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        /// <summary>
        /// Shared between InitPlayer, which connects it, and OnCleanUp, which disconnects it from
        /// the same party.
        /// </summary>
        private AudioStreamPlayback _audioPlayer;
        private SessionParty _party;
        private ISession _session;

        public override string Description
        {
            get { return "Plays an audio file (local or downloaded from URL) into an existing call for the parties respectively."; }
        }

        public override bool RequestSupported
        {
            get { return true; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes> { ResponseCodes.CallNotFound }; }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.ThirdPartyCallControl;
            }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // Party is checked before the session lookup, so a bad party value is reported even
            // when the call ID is also wrong.
            CommandResult result = ThirdPartyCallControlHelper.ParsePartyParam(this.Party, this.Name, true, out _party);
            if (result.Code != (int)ResponseCodes.Ok)
                return result;
            result = ThirdPartyCallControlHelper.FindSession(context, CallId, Name, out _session);
            if (result.Code != (int)ResponseCodes.Ok)
                return result;
            // The base command is reached only with _party and _session set, which InitPlayer and
            // OnCleanUp both read.
            return base.OnStarted(context);
        }

        protected override bool InitPlayer(FileStream stream, string fileName, CommandContext context)
        {
            // The call may have ended between OnStarted and this point; the command then reports
            // InvalidCallState with the file name and completes without playing.
            if (!_session.SessionState.IsInCall())
            {
                OnErrorOccured(new CommandResult(ResponseCodes.InvalidCallState, fileName, "Play"), null);
                OnCompleted();
                return false;
            }
            // Ties command completion to the call: once the session reports a completed state, the
            // command completes even if playback is still running.
            _session.SessionStateChanged += (sender, e) =>
                    {
                        if (e.SessionState.IsCompleted())
                        {
                            OnCompleted();
                        }
                    };

            string err;
            _audioPlayer = CreatePlayerFromFile(stream, fileName, out err);
            // A null player means the file could not be turned into a playback source; the err
            // text from CreatePlayerFromFile becomes the InvalidParameter detail.
            if (_audioPlayer == null)
            {
                OnErrorOccured(new CommandResult(ResponseCodes.InvalidParameter, err, "Play"), null);
                OnCompleted();
                return false;
            }

            //connect the player to the call stream
            _session.ConnectAudioSender(GetCallParty(_party), _audioPlayer);
            _audioPlayer.Stopped += AudioStopped;

            _audioPlayer.Start();
            return true;
        }

        private void AudioStopped(object sender, EventArgs e)
        {
            this.OnCompleted();
        }

        /// <summary>
        /// A plain enum cast, so it maps by underlying value; SessionParty members must keep the
        /// same numeric values as the CallParty members they stand for.
        /// </summary>
        private CallParty GetCallParty(SessionParty party)
        {
            return (CallParty) party;
        }

        protected override void OnCleanUp()
        {
            base.OnCleanUp();
            if (_session != null)
                _session.DisconnectAudioSender(GetCallParty(_party), _audioPlayer);
        }
    }
}
