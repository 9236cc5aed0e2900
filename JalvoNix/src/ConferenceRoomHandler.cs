/*
 * Runs the audio side of one conference room. Each added call gets a WelcomeState that plays a
 * greeting. When the greeting starts, a "joined" line is spoken into the room, and when it
 * completes, the call is joined to the room. The room and its text-to-speech announcer are created
 * on first use and torn down when the last participant disconnects, and they are rebuilt on
 * demand. All changes to the room, the announcer and the pending greetings are made under one
 * lock.
 */
using System;
using System.Collections.Generic;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.Media;
using log4net;
using GarmeNia;
using JalvoNix.Log;

namespace JalvoNix
{
    class ConferenceRoomHandler
    {
        private string _memberJoinedMsg = "{0} joined the conversation.";
        private string _memberLeftMsg = "{0} left the conversation.";

        string _extensionID;

        ConferenceRoom _conferenceRoom = null;
        ConferenceRoomConfig _conferenceRoomConfig;
        TextToSpeech _announcer;

        /// <summary>
        /// Greetings still in progress. Each entry is removed when its Completed event fires.
        /// </summary>
        List<WelcomeState> _states;
        ICallManager _callManager;

        object _sync;
        ILog _logger;

        public int ParticipantCount
        {
            get
            {
                if (_conferenceRoom != null)
                {
                    return _conferenceRoom.ParticipantCount;
                }

                else
                {
                    return 0;
                }
            }
        }

        public ConferenceRoomHandler(ConferenceRoomConfig config, ICallManager callManager)
        {
            _extensionID = config.ID;
            _states = new List<WelcomeState>();
            _logger = LogManager.GetLogger(string.Format("Extension.ConferenceRoom.{0}",config.ToString()));
            _conferenceRoomConfig = config;
            _callManager = callManager;
            _sync = new object();
        }

        internal void AddCall(IPBXCall pbxCall)
        {
            lock (_sync)
            {
                // The room must exist before its participant count is read below.
                TryCreateConferenceRoom();
                
                string greeting = _conferenceRoomConfig.GreetingMessage;

                // The count is taken before this caller joins. For example, with 2 people already
                // in the room, the caller hears the configured greeting followed by "There are 2
                // participants in this conference."
                if (_conferenceRoom.ParticipantCount == 0)
                {
                    greeting = string.Format("{0}. You are currently the only one in this conference.", greeting);
                }

                else if (_conferenceRoom.ParticipantCount == 1)
                {
                    greeting = string.Format("{0}. There is 1 participant in this conference.", _conferenceRoomConfig.GreetingMessage);
                }

                else
                {
                    greeting = string.Format("{0}. There are {1} participants in this conference.", _conferenceRoomConfig.GreetingMessage, _conferenceRoom.ParticipantCount);
                }

                // WelcomeState drives the call from here on. It answers a ringing call and raises
                // the Started and Completed events handled below.
                WelcomeState welcomeState = new WelcomeState(_extensionID, pbxCall, greeting);

                welcomeState.Started += welcomeState_Started;
                welcomeState.Completed += welcomeState_Completed;

                _states.Add(welcomeState);
            }
        }

        void welcomeState_Started(object sender, EventArgs e)
        {
            WelcomeState welcomeState = sender as WelcomeState;
            if (welcomeState == null)
            {
                return;
            }

            lock (_sync)
            {
                // Runs when the caller's call connects, before the greeting plays. The "joined"
                // line goes to the room announcer, so the members already in the room hear it
                // while the newcomer is not yet part of the room.
                string memberID = GetMemberID(welcomeState.Call);

                string welcomeMsg = string.Format(_memberJoinedMsg, memberID);

                ILogEx.LogWithCode(_logger, LogCodes.InfoPlayMessage, welcomeMsg);

                _announcer.AddAndStartText(welcomeMsg);
            }
        }

        void welcomeState_Completed(object sender, EventArgs e)
        {
            var welcomeState = sender as WelcomeState;
            if (welcomeState == null)
            {
                return;
            }

            lock (_sync)
            {
                // After unsubscribing and removing the entry, the handler no longer tracks this
                // greeting, and the call is handed to the room.
                welcomeState.Started -= welcomeState_Started;
                welcomeState.Completed -= welcomeState_Completed;

                _states.Remove(welcomeState);

                // The room may have closed while the greeting played, so it is rebuilt if needed.
                TryCreateConferenceRoom();

                _conferenceRoom.AddToConference(welcomeState.Call);
            }
        }
        
        private bool TryCreateConferenceRoom()
        {
            // The lock is re-entrant, so callers that already hold it, such as AddCall, can call
            // this without blocking.
            lock (_sync)
            {
                // Does nothing and returns false when a room already exists.
                if (_conferenceRoom != null)
                {
                    return false;
                }

                _conferenceRoom = new ConferenceRoom();

                _conferenceRoom.CallConnected += ConferenceRoom_CallConnected;
                _conferenceRoom.CallDisconnected += ConferenceRoom_CallDisconnected;
                _conferenceRoom.StartConferencing();

                ILogEx.LogWithCode(_logger, LogCodes.DebugRoomCreated);
                
                _announcer = SpeechFactory.CreateTextToSpeech();

                // The announcer is connected to the room as a sender, so its spoken joined and
                // left notices reach every participant.
                _conferenceRoom.ConnectSender(_announcer);

                ILogEx.LogWithCode(_logger, LogCodes.DebugAnnouncerAdded);

                return true;
            }
        }

        private bool DisposeConferenceRoom()
        {
            lock (_sync)
            {
                if (_conferenceRoom == null)
                {
                    return false;
                }

                // The announcer is stopped, unplugged and disposed before the room stops
                // conferencing. The room's events are detached before the room itself is disposed.
                _announcer.Stop();
                _conferenceRoom.DisconnectSender(_announcer);
                _announcer.Dispose();
                _announcer = null;

                _conferenceRoom.StopConferencing();

                _conferenceRoom.CallConnected -= ConferenceRoom_CallConnected;
                _conferenceRoom.CallDisconnected -= ConferenceRoom_CallDisconnected;

                _conferenceRoom.Dispose();
                _conferenceRoom = null;

                ILogEx.LogWithCode(_logger, LogCodes.DebugRoomClosed);

                return true;
            }
        }

        void ConferenceRoom_CallConnected(object sender, VoIPEventArgs<ICall> e)
        {
            IPBXCall call = e.Item as IPBXCall;

            if (call == null)
            {
                return;
            }

            string memberID = GetMemberID(call);

            ILogEx.LogWithCode(_logger, LogCodes.InfoPartyEntered, memberID, _conferenceRoom.ParticipantCount);
        }

        void ConferenceRoom_CallDisconnected(object sender, VoIPEventArgs<ICall> e)
        {
            lock (_sync)
            {
                IPBXCall call = e.Item as IPBXCall;

                if (call == null)
                {
                    return;
                }

                string memberID = GetMemberID(call);

                ILogEx.LogWithCode(_logger, LogCodes.InfoPartyLeft, memberID, _conferenceRoom.ParticipantCount);

                // When the last participant has left, the room is closed and no "left" notice is
                // spoken. The next AddCall or completed greeting builds a new room.
                if (_conferenceRoom.ParticipantCount == 0)
                {
                    DisposeConferenceRoom();
                    return;
                }

                string leaveMsg = string.Format(_memberLeftMsg, memberID);

                _announcer.AddAndStartText(leaveMsg);

                ILogEx.LogWithCode(_logger, LogCodes.InfoPlayMessage, leaveMsg);
            }
        }

        /// <summary>
        /// Only the stored config changes. A running room is left untouched, and the new greeting
        /// applies to calls added afterwards.
        /// </summary>
        internal void Modify(ConferenceRoomConfig config)
        {
            lock (_sync)
            {
                _conferenceRoomConfig = config;
            }
        }

        /// <summary>
        /// Uses the extension ID that owns the other leg of the session. If there is no other leg,
        /// it falls back to the caller ID in the call's dial info.
        /// </summary>
        public string GetMemberID(IPBXCall call)
        {
            var otherCall = _callManager.SessionContainer.GetOtherCall(call);

            if (otherCall == null)
            {
                return call.DialInfo.CallerID;
            } 

            else 
            {
                return otherCall.Owner.ExtensionID;
            }
        }
    }
}
