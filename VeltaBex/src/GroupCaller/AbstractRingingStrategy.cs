/*
 * Rings the members of a group for an incoming call and finishes when a member answers, the caller
 * hangs up, or nobody is left to dial. Subclasses fill NumbersToDial and call Start, ringing one
 * member at a time through TryCallNextMember or all at once through TryCallAllMember. Each member
 * call is a server call from the owner extension, tracked in OutgoingCalls and routed inside the
 * incoming call's session. State changes of the caller and member calls are handled under one
 * lock. An answering member either receives the caller by attended transfer or, in conference
 * mode, joins the caller in a ConferenceRoom.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Ozeki.Media;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Calls;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.CallHistory;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using CallState = Ozeki.VoIP.CallState;

namespace VeltaBex.GroupCaller
{
    public abstract class AbstractRingingStrategy
    {
        /// <summary>
        /// 0 until OnCompleted first runs, then 1; swapped atomically so completion happens once
        /// even when handlers on different threads race.
        /// </summary>
        private int isCompleted;
        /// <summary>
        /// Set only in conference mode; when null, the first answering member receives the caller
        /// by transfer.
        /// </summary>
        private ConferenceRoom conferenceRoom;

        protected readonly IPBXCall IncomingCall;
        protected readonly IExtensionBase OwnerExtension;

        protected readonly ConcurrentList<ICall> OutgoingCalls;

        protected readonly ICallManager CallManager;
        private readonly IPBXCallFactory pbxCallFactory;

        protected ISession GroupSession;

        /// <summary>
        /// Must be filled by the subclass before Start; TryCallNextMember consumes it from the
        /// front and HungUpOutGoingCalls empties it.
        /// </summary>
        protected List<string> NumbersToDial;

        protected ILog Logger;

        public event EventHandler<VoIPEventArgs<bool>> Completed;
        
        protected bool Started { get; set; }

        private readonly object sync;

        protected virtual void OnCompleted(bool success)
        {
            // Only the first call gets past here, so Completed is raised at most once. Dispose
            // runs before the event, so subscribers see the result after the strategy has detached
            // from the caller and hung up the remaining members.
            if (Interlocked.Exchange(ref isCompleted, 1) != 0)
                return;

            Dispose();
            var handler = Completed;
            if (handler != null)
            {
                handler(this, new VoIPEventArgs<bool>(success));
            }
        }

        protected AbstractRingingStrategy(IPBXCall incomingCall, IExtensionBase ownerExtension, ILog logger, bool isConference)
        {
            sync = new object();

            if (isConference)
            {
                conferenceRoom = new ConferenceRoom();
            }

            IncomingCall = incomingCall;
            OwnerExtension = ownerExtension;

            Logger = logger;

            OutgoingCalls = new ConcurrentList<ICall>();

            CallManager = ServiceLocator.GetService<ICallManager>();
            pbxCallFactory = ServiceLocator.GetService<IPBXCallFactory>();

            // Removed again in Dispose, so the strategy reacts to the caller hanging up from
            // construction until completion.
            IncomingCall.CallStateChanged += IncomingCallOnCallStateChanged;


        }

        private void IncomingCallOnCallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (e.State.IsCallEnded())
            {
                lock (sync)
                {
                    ILogEx.LogWithCode(Logger, PBXLogCodes.DebugIncomingCallEnded, IncomingCall.DialInfo.CallerID, e.State);
                    // When the caller leaves, any conference is stopped and disposed, and
                    // OnCompleted reports failure and drops the member calls through Dispose.
                    if (conferenceRoom != null)
                    {
                        conferenceRoom.StopConferencing();
                        conferenceRoom.Dispose();
                    }
                    HungUpIncomingCall();
                    OnCompleted(false);
                }
            }
        }

        private void OutgoingCallStateChanged(object sender, CallStateChangedArgs e)
        {
            var outgoingCall = (ICall)sender;

            lock (sync)
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.DebugGroupChildCallStateChanged, OwnerExtension.ExtensionID, outgoingCall.DialInfo.CallerID, e.State);
                if (e.State.IsCallEnded())
                {
                    // A failed member call gets an extra log entry; every ended call is handled
                    // the same way after it.
                    if (e.State == CallState.CallFailed)
                    {
                        var extensionId = ((ICall)sender).DialInfo.CallerID;
                        ILogEx.LogWithCode(Logger, PBXLogCodes.DebugGroupchildCallError, OwnerExtension.ExtensionID, e.State, extensionId);
                    }
                    // Detaching and removing the call before the subclass hook means
                    // OnOutgoingCallEnded sees OutgoingCalls without it, for example to dial the
                    // next member.
                    UnregisterOutGoingCall(outgoingCall);
                    if (!OutgoingCalls.TryRemove(outgoingCall))
                    {
                        ILogEx.LogWithCode(Logger, PBXLogCodes.DebugGroupChildCallAlreadyRemoved, OwnerExtension.ExtensionID, outgoingCall.DialInfo.CallerID);
                    }

                    OnOutgoingCallEnded(outgoingCall, e.State);

                    if (conferenceRoom != null)
                    {
                        conferenceRoom.RemoveFromConference(outgoingCall);
                        // A count of 1 means only the caller is left after the last joined member
                        // went away; the caller is hung up and the group completes as a success.
                        if (conferenceRoom.ParticipantCount == 1 && IncomingCall.CallState.IsInCall())
                        {
                            HungUpIncomingCall();
                            OnCompleted(true);
                        }
                    }
                    return;
                }

                // Only Answered leads to action; ringing and other intermediate states are just
                // logged.
                if (e.State != CallState.Answered)
                {
                    return;
                }

                OnMemberAnswered(outgoingCall);
            }
        }

        protected abstract void OnOutgoingCallEnded(ICall outgoingCall, CallState callState);

        public virtual void Start()
        {
            if (Started)
            {
                return;
            }

            Started = true;
            // If no member call could be placed at all, any calls are dropped, the caller is
            // released and the group completes as a failure.
            if (!TryCallNextMember())
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.WarnNoOneWasCalledfromGroup, OwnerExtension.ExtensionID);
                HungUpOutGoingCalls();
                HungUpIncomingCall();
                OnCompleted(false);
            }
        }

        private IPBXCall CreateCall(string dialNumber, out Destination destination)
        {
            // The destination is set even when null is returned.
            destination = new Destination(dialNumber);

            var otherCall = CallManager.SessionContainer.GetOtherCall(IncomingCall);
            // Without another leg in the incoming call's session no member call is created or
            // registered.
            if (otherCall == null)
            {
                return null;
            }

            // The member call shows the caller ID of that other leg.
            var dialInfo = new DialInfo(dialNumber, otherCall.DialInfo.CallerID);

            var mediaTypes = IncomingCall.Media.SupportedMediaTypes.ToList();
            // A caller without listed media types still yields an audio call, so the member call
            // never starts with no media.
            if (mediaTypes.Count == 0)
            {
                mediaTypes.Add(MediaType.Audio);
            }

            var dialParams = new DialParameters(dialInfo);
            dialParams.MediaTypes = mediaTypes;
            var pbxCall = pbxCallFactory.CreateServerCall(OwnerExtension, dialParams);
            
            // Registered and tracked here, before the caller routes it, so no state change of the
            // new call is missed.
            RegisterOutGoingCall(pbxCall);
            OutgoingCalls.Add(pbxCall);
            return pbxCall;
        }

        protected bool TryCallNextMember()
        {
            GroupSession = CallManager.SessionContainer.GetSession(IncomingCall);

            do
            {
                // Stops with false when the list is empty or the caller has already hung up; only
                // the empty list case is logged.
                if (NumbersToDial.Count == 0 || IncomingCall.CallState.IsCallEnded())
                {
                    if (NumbersToDial.Count == 0)
                        ILogEx.LogWithCode(Logger, PBXLogCodes.InfoNoMoreMembersInGroup, OwnerExtension.ExtensionID);
                    return false;
                }

                var dialNumber = NumbersToDial[0];
                // Each pass removes the front number, even when its call cannot be created, so the
                // loop always ends.
                NumbersToDial.RemoveAt(0);

                Destination destination;
                var pbxCall = CreateCall(dialNumber, out destination);
                if (pbxCall == null)
                {
                    continue;
                }

                var uniqueId = UniqueIdGenerator.GenerateId();
                if (GroupSession != null)
                {
                    SessionEx.Log(GroupSession, string.Format("at \"Group {0}\" forked to call \"{1}\"", OwnerExtension.ExtensionID, uniqueId));
                }
                RouteCall(pbxCall, destination, uniqueId);
                return true;
            } while (true);
        }

        protected bool TryCallAllMember()
        {
            var calls = new List<Tuple<IPBXCall, Destination, string>>();

            GroupSession = CallManager.SessionContainer.GetSession(IncomingCall);

            // Unlike TryCallNextMember, this leaves NumbersToDial intact; all calls are created
            // first, logged in one session entry, then routed.
            foreach (var dialNumber in NumbersToDial)
            {
                Destination destination;
                var pbxCall = CreateCall(dialNumber, out destination);
                if (pbxCall != null)
                {
                    calls.Add(new Tuple<IPBXCall, Destination, string>(pbxCall, destination,
                        UniqueIdGenerator.GenerateId()));
                }
            }

            string ids = string.Join(",", calls.Select(item => item.Item3));
            if (GroupSession != null)
            {
                SessionEx.Log(GroupSession, string.Format("at \"Group {0}\" forked to call \"{1}\"", OwnerExtension.ExtensionID, ids));
            }

            foreach (var call in calls)
            {
                RouteCall(call.Item1, call.Item2, call.Item3);
            }

            // False only when not a single member call could be created.
            if (calls.Count < 1)
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.InfoNoMoreMembersInGroup, OwnerExtension.ExtensionID);
                return false;
            }

            return true;
        }

        protected virtual void OnMemberAnswered(ICall outgoingCall)
        {
            ILogEx.LogWithCode(Logger, PBXLogCodes.InfoMemberAnsweredInGroup, OwnerExtension.ExtensionID, outgoingCall.DialInfo.CallerID);

            var mainCall = GetRootGroupCall();
            // The root call is answered first so that it can be bridged to the member.
            mainCall.Answer();

            if (conferenceRoom == null)
            {
                // Removed from tracking first so HungUpOutGoingCalls drops only the other members
                // and not the one about to receive the transfer.
                OutgoingCalls.TryRemove(outgoingCall);
                HungUpOutGoingCalls();
                mainCall.AttendedTransfer(outgoingCall);
                OnCompleted(true);
            }
            else
            {
                // The first answering member starts the conference with the caller; later
                // answering members join the same room while the rest keep ringing.
                if (conferenceRoom.ParticipantCount == 0)
                {
                    conferenceRoom.AddToConference(IncomingCall);
                    conferenceRoom.StartConferencing();
                }
                conferenceRoom.AddToConference(outgoingCall);
            }
        }

        private void RouteCall(IPBXCall pbxCall, Destination destination, string uniqueId)
        {
            CallManager.RouteSessionCall(pbxCall, GroupSession.MasterSessionID, GroupSession.SessionID, uniqueId);
        }

        public ICall GetFirstGroupCall(ICall outgoingCall)
        {
            // Matches by CallID against the current member calls; a call that is not one of them
            // yields null.
            return OutgoingCalls.Any(call => call.CallID == outgoingCall.CallID) ? GetRootGroupCall() : null;
        }

        protected ICall GetRootGroupCall()
        {
            // If the other leg's owner can report a main call, that main call is the root;
            // otherwise the incoming call itself is.
            var conversation = CallManager.SessionContainer.GetOtherCall(IncomingCall);
            if (conversation != null)
            {
                var mainCallGetter = conversation.Owner as IMainCallGetter;
                var call = conversation as ICall;
                if (mainCallGetter != null && call != null)
                {
                    return mainCallGetter.GetMainCall(call);
                }
            }
            return IncomingCall;
        }

        protected void HungUpOutGoingCalls()
        {
            foreach (var call in OutgoingCalls)
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.DebugHangingUpChildCall, call.DialInfo.CallerID);
                UnregisterOutGoingCall(call);
                call.HangUp();
            }
            // Emptying both lists means TryCallNextMember can dial no further member afterwards.
            OutgoingCalls.Clear();
            NumbersToDial.Clear();
        }

        protected void HungUpIncomingCall()
        {
            // A ringing caller is rejected and an answered one hung up; an ended call is left
            // alone, so repeated calls are harmless.
            if (IncomingCall.CallState.IsInCall() || IncomingCall.CallState.IsRinging())
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.DebugHangingUpIncomingCall, IncomingCall.DialInfo.CallerID);
                if (IncomingCall.CallState.IsRinging())
                {
                    IncomingCall.Reject();
                    return;
                }

                IncomingCall.HangUp();
            }
        }

        private void UnregisterOutGoingCall(ICall outgoingCall)
        {
            if (outgoingCall == null)
                return;
            // Unsubscribing keeps late events of finished member calls from reaching the strategy.
            outgoingCall.CallStateChanged -= OutgoingCallStateChanged;
        }

        private void RegisterOutGoingCall(ICall outgoingCall)
        {
            if (outgoingCall == null)
                return;
            outgoingCall.CallStateChanged += OutgoingCallStateChanged;
        }

        /// <summary>
        /// Called from OnCompleted; detaches from the caller and drops the remaining members.
        /// </summary>
        protected virtual void Dispose()
        {
            IncomingCall.CallStateChanged -= IncomingCallOnCallStateChanged;
            HungUpOutGoingCalls();
        }

        public abstract string GetStrategyName();
    }
}
