/*
 * Reads a text into a call in progress through a text-to-speech handler for the chosen party.
 * OnStarted validates Party and resolves the session. If the call is still in progress, it creates
 * the speech handler, connects it as an audio sender to the caller, the callee or both, and starts
 * reading Text. The command completes when speech stops or the session reaches a completed state.
 * OnCleanUp disconnects only the connections that were actually made, tracked by _connectedCaller
 * and _connectedCallee.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.Media;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using System.Linq;
using VeltaBex.Media;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionSpeakCommand : AbstractCommand
    {
        private Ozeki.Media.MediaHandlers.TextToSpeech _speech;
        private SessionParty _party;
        /// <summary>
        /// Hold the return values of ConnectAudioSender, so cleanup disconnects only a side that
        /// really was connected. Both are reset after disconnecting, so a repeated cleanup does
        /// nothing.
        /// </summary>
        private bool _connectedCaller;
        private bool _connectedCallee;

        private ISession _session;

        /// <summary>
        /// ID of the call to read the text to. If this command is in a response to a call notification, this
        /// parameter will be the ID of that call and can be omitted.
        /// </summary>
        [HttpParam("ID of the call to read the text to. If this command is in a response to a call notification, " +
                  "this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        /// <summary>
        /// Text that the text-to-speech engine will read.
        /// </summary>
        [HttpParam("Text that the text-to-speech engine will read.", "Hello world", true, true)]
        public string Text { get; set; }

        /// <summary>
        /// Which party will hear the text read by the text-to-speech engine. It's value can be
        /// 'caller', 'callee' or 'all'.
        /// </summary>
        [HttpParam("Which party will hear the text read by the text-to-speech engine. It's value can be " +
                    "'caller', 'callee' or 'all'.", "caller", true, false)]
        public string Party { get; set; }

        public override string Name
        {
            get { return "Speak"; }
        }

        public override string Description
        {
            get { return "Reads a text message with the text-to-speech engine to a call in progress."; }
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
            get { return new List<ResponseCodes> {ResponseCodes.CallNotFound}; }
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
            CommandResult result = ThirdPartyCallControlHelper.ParsePartyParam(Party, Name, true, out _party);
            if (result.Code != (int) ResponseCodes.Ok)
                return result;
            result = ThirdPartyCallControlHelper.FindSession(context, CallId, Name, out _session);
            if (result.Code != (int) ResponseCodes.Ok)
                return result;

            // A call that is no longer in progress is not an error here: the command completes at
            // once and reports Ok without creating a speech handler.
            if (!_session.SessionState.IsInCall())
            {
                OnCompleted();
                return new CommandResult(ResponseCodes.Ok);
            }
            // Completion follows the end of the call even if the text has not been read out in
            // full.
            _session.SessionStateChanged += (sender, e) =>
            {
                if (e.SessionState.IsCompleted())
                {
                    OnCompleted();
                }
            };
            _speech = SpeechFactory.CreateTextToSpeech();
            // With party All, the same handler is connected to both sides, so both hear one
            // reading.
            if(_party == SessionParty.Caller || _party == SessionParty.All)
            {
                _connectedCaller = _session.ConnectAudioSender(CallParty.Caller, _speech);
            }
            if(_party == SessionParty.Callee || _party == SessionParty.All)
            {
                _connectedCallee = _session.ConnectAudioSender(CallParty.Callee, _speech);
            }
            // SpeechStopped raises completion when the handler reports it has stopped; Ok is
            // returned once reading has been started.
            _speech.Stopped += SpeechStopped;
            _speech.AddAndStartText(Text);
            return new CommandResult(ResponseCodes.Ok);
        }

        private void SpeechStopped(object sender, EventArgs e)
        {
            this.OnCompleted();
        }

        protected override void OnCleanUp()
        {
            // _session is null when OnStarted returned before a session was found; nothing was
            // connected then, and cleanup skips every disconnect.
            if (_session != null)
            {
                if (_connectedCaller)
                {
                    _session.DisconnectAudioSender(CallParty.Caller, _speech);
                    _connectedCaller = false;
                }
                if (_connectedCallee)
                {
                    _session.DisconnectAudioSender(CallParty.Callee, _speech);
                    _connectedCallee = false;
                }
            }
        }
    }
}
