using VelneZa.Client;
using VelneZa.Client.Call;
using VelneZa.Managers;
using Ozeki.Media.MediaHandlers;
using Ozeki.MediaGateway;
using Ozeki.MediaGateway.Service;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using System;
using GarmeNia.ServiceLocator;
using System.Threading;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.PBX.Session;
using CallState = VelneZa.Client.Call.CallState;

namespace VelneZa.CallHandlers
{
    /// <summary>
    /// Bridges one browser phone session (WebphoneClientCallId) to one exchange call. A subclass
    /// must assign Call before Start, because Start subscribes to Call events and registers under
    /// CallId.
    /// </summary>
    abstract class AbstractCallHandler
    {
        protected IWebphoneClient WebphoneClient;
        protected IPBXCall Call;
        protected MediaConnector MediaConnector;
        protected MediaGatewayAudioReceiver MediaGatewayAudioReceiver;
        protected MediaGatewayAudioSender MediaGatewayAudioSender;
        protected MediaGatewayVideoSender MediaGatewayVideoSender;
        protected MediaGatewayVideoReceiver MediaGatewayVideoReceiver;
        protected PhoneCallAudioSender PhoneCallAudioSender;
        protected PhoneCallAudioReceiver PhoneCallAudioReceiver;
        protected PhoneCallVideoSender PhoneCallVideoSender;
        protected PhoneCallVideoReceiver PhoneCallVideoReceiver;
        protected IStreamService StreamService;
        protected IStreamManager StreamManager;
        protected string WebphoneClientCallId;
        private ICallManager callManager;
        private ISession currentSession;
        private object sync = new object();

        /// <summary>
        /// Gateway senders and receivers stay null here; they are created only once a stream is
        /// published or the call is answered.
        /// </summary>
        protected AbstractCallHandler(IWebphoneClient webphoneClient, string webphoneClientCallId, string loggerName)
        {
            StreamService = ServiceLocator.GetService<IStreamService>();
            StreamManager = ServiceLocator.GetService<IStreamManager>();
            callManager = ServiceLocator.GetService<ICallManager>();

            MediaConnector = new MediaConnector();
            PhoneCallAudioSender = new PhoneCallAudioSender();
            PhoneCallAudioReceiver = new PhoneCallAudioReceiver();
            PhoneCallVideoSender = new PhoneCallVideoSender();
            PhoneCallVideoReceiver = new PhoneCallVideoReceiver();

            WebphoneClient = webphoneClient;
            WebphoneClientCallId = webphoneClientCallId;
        }

        /// <summary>
        /// Null until Call is assigned.
        /// </summary>
        public string CallId => Call?.CallID;

        public string PublishStreamName { get; private set; }
        public string PlayStreamName { get; private set; }

        public event EventHandler Completed;

        public event EventHandler<DtmfInfo> DtmfStopped;

        public event EventHandler<DtmfInfo> DtmfStarted;

        /// <summary>
        /// Every Start makes fresh stream names, so two handlers never share a published or played
        /// stream.
        /// </summary>
        public virtual void Start()
        {
            PublishStreamName = Guid.NewGuid().ToString();
            PlayStreamName = Guid.NewGuid().ToString();

            // Keyed by CallId. If another handler already holds that id, this one is not
            // registered, and GetOtherPartyCallHandler on the other leg cannot find it.
            CallHandlerContainer.Instance.TryAdd(this);

            StreamManager.StreamPublished += streamManager_StreamPublished;
            WebphoneClient.TransferCall += webphoneClient_TransferCall;
            WebphoneClient.HangUpCall += webphoneClient_HangUpCall;
            WebphoneClient.MessageSent += WebphoneClient_MessageSent;
            WebphoneClient.SendDTMF += WebphoneClient_SendDTMF;
            WebphoneClient.Hold += WebphoneClient_Hold;
            WebphoneClient.Unhold += WebphoneClient_Unhold;

            Call.CallStateChanged += Call_CallStateChanged;
            Call.InstantMessageReceived += Call_InstantMessageReceived;
            // These lambdas cannot be removed later, so they stay attached to Call after Stop.
            Call.DtmfReceived += (sender, args) => { OnDtmfStopped(new DtmfInfo(WebphoneClientCallId, args.Item.Signal.Signal, isStopSignal: true)); };
            Call.DtmfStarted += (sender, args) => { OnDtmfStarted(new DtmfInfo(WebphoneClientCallId, args.Item.Signal.Signal, isStopSignal: false)); };

            // Session events come from the whole call manager; the handlers filter by this call's
            // id.
            callManager.SessionCreated += callManager_SessionCreated;
            callManager.SessionClosed += callManager_SessionClosed;
        }

        private void Call_InstantMessageReceived(object sender, InstantMessage e)
        {
            WebphoneClient.MessageReceived(WebphoneClientCallId, e.Content);
        }

        private void WebphoneClient_Unhold(object sender, VoIPEventArgs<string> e)
        {
            if (WebphoneClientCallId == e.Item)
            {
                Call.Unhold();
            }
        }

        private void WebphoneClient_Hold(object sender, VoIPEventArgs<string> e)
        {
            if (WebphoneClientCallId == e.Item)
            {
                Call.Hold();
            }
        }
        
        /// <summary>
        /// 0 until the first Stop, then 1. It is changed only through Interlocked.
        /// </summary>
        private int stopped;
        private AbstractCallHandler otherPartyCallHandler;
        private string latestStreamName;

        public virtual void Stop()
        {
            try
            {
                // Stop can arrive at once from an ended call state, a completed transfer and
                // outside callers. The exchange lets only the first caller tear down.
                if (Interlocked.Exchange(ref stopped, value: 1) != 0)
                    return;

                // Removed first so a handler being torn down is no longer found as the other
                // party.
                CallHandlerContainer.Instance.TryRemove(this);

                StreamManager.StreamPublished -= streamManager_StreamPublished;
                StreamManager.StreamPublished -= OtherPartyStreamPublished;
                WebphoneClient.TransferCall -= webphoneClient_TransferCall;
                WebphoneClient.HangUpCall -= webphoneClient_HangUpCall;
                WebphoneClient.MessageSent -= WebphoneClient_MessageSent;
                Call.CallStateChanged -= Call_CallStateChanged;
                Call.InstantMessageReceived -= Call_InstantMessageReceived;

                // Any of these media objects may be null if the call never reached Answered or the
                // browser never published.
                if (PhoneCallAudioReceiver != null)
                {
                    PhoneCallAudioReceiver.Dispose();
                }

                if (PhoneCallVideoReceiver != null)
                {
                    PhoneCallVideoReceiver.Dispose();
                }

                if (PhoneCallAudioSender != null)
                {
                    PhoneCallAudioSender.Dispose();
                }

                if (PhoneCallVideoSender != null)
                {
                    PhoneCallVideoSender.Dispose();
                }

                if (MediaGatewayAudioSender != null)
                {
                    MediaGatewayAudioSender.Dispose();
                }

                if (MediaGatewayVideoSender != null)
                {
                    MediaGatewayVideoSender.Dispose();
                }

                if (MediaGatewayVideoReceiver != null)
                {
                    // Unregisters the play stream from the stream manager before disposing the
                    // receiver that wraps it.
                    StreamManager.RemoveClosedStream(MediaGatewayVideoReceiver.MediaStream);
                    MediaGatewayVideoReceiver.Dispose();
                }

                if (MediaGatewayAudioReceiver != null)
                {
                    StreamManager.RemoveClosedStream(MediaGatewayAudioReceiver.MediaStream);
                    MediaGatewayAudioReceiver.Dispose();
                }

                MediaConnector.Dispose();

                // Skips the hang-up when the call has already ended, which is the case when Stop
                // came from Call_CallStateChanged.
                if (Call != null && !CallStateEx.IsCallEnded(Call.CallState))
                {
                    Call.HangUp();
                }

                callManager.SessionClosed -= callManager_SessionClosed;
                callManager.SessionCreated -= callManager_SessionCreated;

                // Raised last, only after cleanup. It is not raised on a repeat Stop or when an
                // earlier step throws.
                OnCompleted();
            }
            catch (Exception)
            {
                // Do nothing here. At least don't let the exceptions get to top scope.
            }
        }

        protected virtual void OnDtmfStopped(DtmfInfo e)
        {
            DtmfStopped?.Invoke(this, e);
        }

        protected virtual void OnDtmfStarted(DtmfInfo e)
        {
            DtmfStarted?.Invoke(this, e);
        }

        void OnCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires for every stream in the system; only the browser's stream named PublishStreamName
        /// is taken.
        /// </summary>
        private void streamManager_StreamPublished(object sender, VoIPEventArgs<IMediaStream> e)
        {
            if (e.Item.Name == PublishStreamName)
            {
                MediaGatewayAudioSender = new MediaGatewayAudioSender(e.Item);
                MediaConnector.Connect(MediaGatewayAudioSender, PhoneCallAudioSender);

                MediaGatewayVideoSender = new MediaGatewayVideoSender(e.Item);
                MediaConnector.Connect(MediaGatewayVideoSender, PhoneCallVideoSender);

                // The play stream already exists at this point because it was created on Answered,
                // before the browser was asked to publish.
                BypassStream();
            }
        }

        /// <summary>
        /// Points the browser back at this handler's own play stream and records it as the latest
        /// one played.
        /// </summary>
        public void BypassStream()
        { 
            latestStreamName = PlayStreamName;
            WebphoneClient.PlayStream(WebphoneClientCallId, PlayStreamName);
        }

        private void WebphoneClient_MessageSent(object sender, MessageInfo e)
        {
            if (WebphoneClientCallId == e.CallId)
            {
                Call.SendInstantMessage(e.Message);
            }
        }

        /// <summary>
        /// The signal value is cast straight to DtmfNamedEvents, so the browser must send that
        /// enum's numeric value.
        /// </summary>
        private void WebphoneClient_SendDTMF(object sender, DtmfInfo e)
        {
            if (WebphoneClientCallId == e.CallId)
            {
                if (e.IsStopSignal)
                {
                    Call.StopDTMFSignal((DtmfNamedEvents)e.DTMFSignal);
                }
                else
                {
                    Call.StartDTMFSignal((DtmfNamedEvents)e.DTMFSignal);
                }
            }
        }

        /// <summary>
        /// Detaches itself on the first match, so the browser is told to play the other party's
        /// stream only once.
        /// </summary>
        private void OtherPartyStreamPublished(object sender, VoIPEventArgs<IMediaStream> e)
        {
            if (e.Item.Name == otherPartyCallHandler.PublishStreamName)
            {
                StreamManager.StreamPublished -= OtherPartyStreamPublished;
                WebphoneClient.PlayStream(WebphoneClientCallId, otherPartyCallHandler.PublishStreamName);
            }
        }

        /// <summary>
        /// Finds the session that contains this call on either leg. Returns null when there is no
        /// such session or the other leg has no registered handler.
        /// </summary>
        private AbstractCallHandler GetOtherPartyCallHandler()
        {
            string otherPartyCallId = null;
            foreach (var session in callManager.ActiveSessions)
            {
                if (session.CalleeInfo.CallID == Call.CallID)
                {
                    otherPartyCallId = session.CallerInfo.CallID;
                    break;
                }
                else if (session.CallerInfo.CallID == Call.CallID)
                {
                    otherPartyCallId = session.CalleeInfo.CallID;
                    break;
                }
            }
            if (otherPartyCallId == null)
            {
                return null;
            }
            return CallHandlerContainer.Instance.TryGet(otherPartyCallId);
        }

        /// <summary>
        /// On Answered the order is: attach media to the call, create and publish the play stream,
        /// wire call to browser, then ask the browser to publish. The browser's publish later
        /// triggers streamManager_StreamPublished.
        /// </summary>
        protected virtual void Call_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (e.State == Ozeki.VoIP.CallState.Answered)
            {
                PhoneCallAudioSender.AttachToCall(Call);
                PhoneCallAudioReceiver.AttachToCall(Call);
                PhoneCallVideoSender.AttachToCall(Call);
                PhoneCallVideoReceiver.AttachToCall(Call);

                IMediaStream playMediaStream = StreamService.CreateStream(PlayStreamName);

                StreamManager.AddPublishedStream(playMediaStream);

                MediaGatewayAudioReceiver = new MediaGatewayAudioReceiver(playMediaStream);
                MediaGatewayVideoReceiver = new MediaGatewayVideoReceiver(playMediaStream);
                MediaConnector.Connect(PhoneCallAudioReceiver, MediaGatewayAudioReceiver);
                MediaConnector.Connect(PhoneCallVideoReceiver, MediaGatewayVideoReceiver);

                WebphoneClient.PublishStream(WebphoneClientCallId, PublishStreamName);
                WebphoneClient.NotifyCallStateChanged(new CallStateInfo(CallState.Answered, WebphoneClientCallId, GetOtherPartyDisplayName()));
            }
            else
            {
                // Hold, HoldPending and ResumePending all report Hold; Initiating and Ringing
                // report Ringing. States not listed and not ended send no notification.
                CallState? state = null;
                switch (e.State)
                {
                    case Ozeki.VoIP.CallState.InCall:
                        state = CallState.InCall;
                        break;
                    case Ozeki.VoIP.CallState.Busy:
                        state = CallState.Busy;
                        break;
                    case Ozeki.VoIP.CallState.Hold:
                    case Ozeki.VoIP.CallState.HoldPending:
                    case Ozeki.VoIP.CallState.ResumePending:
                        state = CallState.Hold;
                        break;
                    case Ozeki.VoIP.CallState.Initiating:
                    case Ozeki.VoIP.CallState.Ringing:
                        state = CallState.Ringing;
                        break;
                    case Ozeki.VoIP.CallState.Rejected:
                        state = CallState.Rejected;
                        break;
                    case Ozeki.VoIP.CallState.Transfering:
                        state = CallState.Transfered;
                        break;
                    default:
                        if (CallStateEx.IsCallEnded(e.State))
                        {
                            state = CallState.Completed;
                        }
                        break;
                }
                if (state.HasValue)
                {
                    WebphoneClient.NotifyCallStateChanged(new CallStateInfo(state.Value, WebphoneClientCallId, GetOtherPartyDisplayName()));
                }
                // The browser is told Completed before Stop tears the handler down.
                if (CallStateEx.IsCallEnded(e.State))
                {
                    Stop();
                }
            }
        }

        private void webphoneClient_HangUpCall(object sender, VoIPEventArgs<string> e)
        {
            if (WebphoneClientCallId == e.Item)
            {
                Call.HangUp();
            }
        }

        private void webphoneClient_TransferCall(object sender, RedirectionInfo e)
        {
            if (e.CallId == WebphoneClientCallId && Call != null)
            {
                Call.TransferStateChanged += call_TransferStateChanged;
                Call.BlindTransfer(e.Dial);
            }
        }

        /// <summary>
        /// Only the four final outcomes are forwarded; other transfer states are ignored.
        /// </summary>
        private void call_TransferStateChanged(object sender, VoIPEventArgs<TransferState> voIpEventArgs)
        {
            var call = (ICall)sender;
            CallState? state = null;
            switch (voIpEventArgs.Item)
            {
                case TransferState.Success:
                    state = CallState.TransferCompleted;
                    break;
                case TransferState.NotFound:
                    state = CallState.TransferNotFound;
                    break;
                case TransferState.Busy:
                    state = CallState.TransferBusy;
                    break;
                case TransferState.Failed:
                    state = CallState.TransferFailed;
                    break;
            }
            if (state.HasValue)
            {
                WebphoneClient.NotifyCallStateChanged(new CallStateInfo(state.Value, WebphoneClientCallId, GetOtherPartyDisplayName()));
                // On success the other party's handler, if one exists, is pointed back to its own
                // play stream, and then this handler stops.
                if (state.Value == CallState.TransferCompleted)
                {
                    if (otherPartyCallHandler != null)
                    {
                        otherPartyCallHandler.BypassStream();
                    }
                    Stop();
                }
            }
        }

        /// <summary>
        /// Runs for every closed session. Removing a handler that was never added is a no-op for C#
        /// events.
        /// </summary>
        private void callManager_SessionClosed(object sender, VoIPEventArgs<ISession> e)
        {
            e.Item.SessionStateChanged -= Session_SessionStateChanged;
        }

        private void callManager_SessionCreated(object sender, VoIPEventArgs<ISession> e)
        {
            // Only sessions that include this call are watched.
            if (e.Item.CalleeInfo.CallID == CallId || e.Item.CallerInfo.CallID == CallId)
            {
                e.Item.SessionStateChanged += Session_SessionStateChanged;
            }
        }

        /// <summary>
        /// The first Established session is only recorded. A repeat from the same session is
        /// ignored. Only an Established from a different session replays the stream to the browser.
        /// </summary>
        private void Session_SessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            if (e.SessionState == SessionState.Established)
            {
                var session = (ISession)sender;
                lock (sync)
                {
                    if (session == currentSession)
                    {
                        return;
                    }
                    if (currentSession == null)
                    {
                        currentSession = session;
                        return;
                    }
                    currentSession = session;
                }
                // Called outside the lock so the browser call does not run while sync is held.
                BypassStream();
            }
        }

        /// <summary>
        /// Uses the dialed string from the call's dial info as the name shown to the browser.
        /// </summary>
        private string GetOtherPartyDisplayName()
        {
            return Call.DialInfo.Dialed;
        }
    }
}
