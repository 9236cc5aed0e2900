/*
 * Rings the ring group's members one at a time in an order shuffled for each call. It moves to the
 * next member whenever an outgoing call ends without the incoming call connecting. It completes as
 * failed on caller cancel or once every member has been tried.
 */
using System.Collections.Generic;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.RingGroup;
using VeltaBex.GroupCaller;

namespace ZenvoNo.RingGroup.RingingStrategy.RingingStrategies
{
    class RingingGroupRandom : BaseRingingGroupRingingStrategy
    {
        public RingingGroupRandom(Ozeki.VoIP.PBX.IPBXCall incomingCall, IExtension ownerExtension, RingingGroupConfig config, ILog logger)
            : base(incomingCall, ownerExtension, config, logger)
        {
        }

        public override void Start()
        {
            NumbersToDial = new List<string>(Config.Members);
            // Randomize runs on each Start, so two calls to the same group can try members in
            // different orders. The result is copied into a fresh list.
            NumbersToDial = new List<string>(NumbersToDial.Randomize());
            if (!IncomingCall.CallState.IsInCall())
            {
                // The timer is started only if the incoming call has not already connected.
                RingTimer.Start();
            }
            base.Start();
        }

        protected override void OnOutgoingCallEnded(ICall outgoingCall, CallState state)
        {
            // A cancelled caller ends the hunt at once, without trying the remaining members.
            if (IncomingCall.CallState == CallState.CallCanceled)
            {
                HungUpIncomingCall();
                OnCompleted(false);
                return;
            }
            if (!IncomingCall.CallState.IsInCall())
            {
                RestartRingTimer();
                // When TryCallNextMember returns false, the group is treated as unanswered and the
                // caller is hung up.
                if (!TryCallNextMember())
                {
                    OnCompleted(false);
                    HungUpIncomingCall();
                }
            }
        }

        public override string GetStrategyName()
        {
            return "Random one-by-one";
        }
    }
}
