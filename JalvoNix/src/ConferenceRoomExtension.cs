/*
 * Exposes a conference room to the PBX as an extension. Each incoming call is checked against the
 * member limit, added to a local list and handed to a ConferenceRoomHandler, which greets the
 * caller and then joins them to the shared audio room. The list is used to find the far end of
 * each call, so that text messages sent to the room can be passed on to the other participants. A
 * call leaves the list once its state reports that it has ended. All list and config access goes
 * through one lock.
 */
using System;
using System.Collections.Generic;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using JalvoNix.Log;
using VeltaBex.Config.ConferenceRoom;
using log4net;
using GarmeNia;

namespace JalvoNix
{
    class ConferenceRoomExtension : IExtension
    {
        public const string TypeName = "ConferenceRoom";

        /// <summary>
        /// Counts only the calls the handler has already joined to the audio room, and returns 0
        /// while no room exists.
        /// </summary>
        public int ActiveParticipants
        {
            get
            {
                return _callHandler.ParticipantCount;
            }
        }

        private object _sync = new object();
        private ConferenceRoomConfig _conferenceRoomConfig;

        /// <summary>
        /// Holds the room-side legs of accepted calls. Entries are added in OnCalled and removed in
        /// EndCall.
        /// </summary>
        private List<IPBXCall> _conferenceRoomCalls;

        private ConferenceRoomHandler _callHandler;
        private ICallManager _callManager;
        private ILog _logger;

        public ConferenceRoomExtension(ICallManager callManager, ConferenceRoomConfig conferenceRoomConfig)
        {
            ExtensionID = conferenceRoomConfig.ID;
            _conferenceRoomConfig = conferenceRoomConfig;
            _callManager = callManager;
            _logger = LogManager.GetLogger(string.Format("Extension.ConferenceRoom.{0}", ExtensionID));
            _conferenceRoomCalls = new List<IPBXCall>();

            _callHandler = new ConferenceRoomHandler(_conferenceRoomConfig, callManager);
        }

        #region Internal

        /// <summary>
        /// Swaps the config under the lock, so the next OnCalled sees the new member limit. The
        /// handler also gets the new config for the greetings that follow.
        /// </summary>
        internal void Modify(ConferenceRoomConfig config)
        {
            lock (_sync)
            {
                _conferenceRoomConfig = config;
                _callHandler.Modify(config);
            }
        }

        #endregion

        #region Private

        private List<IExtensionBase> GetParticipants()
        {
            List<IExtensionBase> participants = new List<IExtensionBase>();
            IBaseCall otherCall;

            foreach (IPBXCall pbxCall in _conferenceRoomCalls)
            {
                // Each tracked call is this extension's leg of the session. The other leg belongs
                // to the caller, whose Owner is the participant, and calls with no other leg are
                // skipped.
                otherCall = _callManager.SessionContainer.GetOtherCall(pbxCall);

                if (otherCall != null)
                {
                    participants.Add(otherCall.Owner);
                }
            }

            return participants;
        }

        #endregion

        #region IExtensionBase Members

        public void OnMessageReceived(Message message)
        {
            lock (_sync)
            {
                var participants = GetParticipants();

                foreach (IExtensionBase participant in participants)
                {
                    // The sender is skipped by extension ID only. An extension with two calls in
                    // the room therefore gets the message twice.
                    if (participant.ExtensionID != message.Source.ExtensionID)
                    {
                        participant.OnMessageReceived(message);
                    }
                }
            }
        }

        #endregion

        #region IExtension Members

        public string ExtensionID { get; private set; }

        public string Type
        {
            get
            {
                return TypeName;
            }
        }

        #endregion

        #region Private methods

        #region Call Handling

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            lock (_sync)
            {
                // A MaxMembers of 0 means there is no limit. With MaxMembers 5 and 5 active
                // participants, the new call is hung up and never tracked.
                if ((_conferenceRoomConfig.MaxMembers != 0) && (_conferenceRoomConfig.MaxMembers <= ActiveParticipants))
                {
                    ILogEx.LogWithCode(_logger, LogCodes.InfoMaxMemberReached, _conferenceRoomConfig.MaxMembers);
                    call.HangUp();
                    return;
                }

                call.CallStateChanged += pbxCall_CallStateChanged;
                _conferenceRoomCalls.Add(call);
                _callHandler.AddCall(call);
            }
        }

        void pbxCall_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            IPBXCall pbxCall = sender as IPBXCall;

            if (pbxCall == null)
            {
                return;
            }
            
            if (e.State.IsCallEnded())
            {
                EndCall(pbxCall);
            }
        }

        private void EndCall(IPBXCall pbxCall)
        {
            lock (_sync)
            {
                pbxCall.CallStateChanged -= pbxCall_CallStateChanged;
                _conferenceRoomCalls.Remove(pbxCall);
            }
        }

        #endregion

        #endregion
    }
}
