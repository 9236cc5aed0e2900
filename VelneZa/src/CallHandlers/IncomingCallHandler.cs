/*
 * Bridges an incoming PBX call to a webphone client. Start subscribes to the client's accept and
 * reject events, and Stop removes them; both then defer to the base handler. On the first ringing
 * state, the handler resolves the other party and tells the client about the call. It does so
 * under a freshly generated call id, which later accept and reject events must carry to act on
 * this call.
 */
using System;
using System.Threading;
using VelneZa.Client;
using VelneZa.Client.Call;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;

namespace VelneZa.CallHandlers {
    internal class IncomingCallHandler : AbstractCallHandler {
        private readonly ICallManager pbxCallManager;
        private IExtensionBase otherParty;
        /// <summary>
        /// Set to 1 by the first ringing event; Interlocked.Exchange makes the incoming-call
        /// notification happen once even if ringing is reported twice or on two threads.
        /// </summary>
        private int isRang;
        #region Construction
        public IncomingCallHandler(IWebphoneClient webphoneClient, IPBXCall call)
            : base(webphoneClient, Guid.NewGuid().ToString(), "WellaLor.CallHandlers.IncomingCallHandler") {
            Call = call;
            this.pbxCallManager = ServiceLocator.GetService<ICallManager>();
        }
        #endregion Construction
        public override void Start() {
            WebphoneClient.AcceptCall += webphoneClient_AcceptCall;
            WebphoneClient.RejectCall += webphoneClient_RejectCall;

            base.Start();
        }

        #region Event handlers
        private void webphoneClient_RejectCall(object sender, VoIPEventArgs<string> e) {
            if (WebphoneClientCallId == e.Item && Call.IsIncoming) {
                // Rejecting applies only while the call is being set up or is ringing; otherwise
                // the event is ignored and the handler stays subscribed.
                if (Ozeki.VoIP.CallStateEx.IsInSetupCall(Call.CallState) || Ozeki.VoIP.CallStateEx.IsRinging(Call.CallState)) {
                    Call.Reject();
                    Stop();
                }
            }
        }

        private void webphoneClient_AcceptCall(object sender, VoIPEventArgs<string> e) {
            if (WebphoneClientCallId == e.Item) Call.Answer();
        }

        protected override void Call_CallStateChanged(object sender, CallStateChangedArgs e) {
            if (CallStateEx.IsRinging(e.State)) {
                // A repeated ringing event returns here, so the base handler sees only the first
                // one.
                if (Interlocked.Exchange(ref isRang, 1) == 1) return;
                otherParty = GetOtherParty();
                if (otherParty == null) throw new InvalidOperationException("Other party is not available.");
                var dialInfo = GetDialInfo();
                // The display name falls back to the caller ID when the dial info has none, and
                // the media type is always reported as video.
                WebphoneClient.NotifyIncomingCall(WebphoneClientCallId, Call.DialInfo.CallerID,
                    dialInfo.CallerDisplay ?? Call.DialInfo.CallerID, MediaType.Video);
            }
            base.Call_CallStateChanged(sender, e);
        }
        #endregion Event handlers
        public override void Stop() {
            WebphoneClient.AcceptCall -= webphoneClient_AcceptCall;
            WebphoneClient.RejectCall -= webphoneClient_RejectCall;
            base.Stop();
        }
        #region Private methods
        private DialInfo GetDialInfo() {
            return Call.DialInfo;
        }
        private IExtensionBase GetOtherParty() {
            // Looks up the call paired with this one in the PBX session container and returns that
            // call's owner.
            return pbxCallManager.SessionContainer.GetOtherCall(Call).Owner;
        }
        #endregion Private methods
    }
}
