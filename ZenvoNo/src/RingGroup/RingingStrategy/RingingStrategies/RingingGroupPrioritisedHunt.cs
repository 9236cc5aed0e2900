/*
 * Hunts through the ring group's members one by one, in the order the config lists them. Each time
 * an outgoing call ends, it tries the next member. It finishes unsuccessfully when the caller
 * cancels or when no member is left to try.
 */
using System.Collections.Generic;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.RingGroup;

namespace ZenvoNo.RingGroup.RingingStrategy.RingingStrategies
{
    class RingingGroupPrioritisedHunt : BaseRingingGroupRingingStrategy
    {
        public RingingGroupPrioritisedHunt(Ozeki.VoIP.PBX.IPBXCall incomingCall, IExtension ownerExtension, RingingGroupConfig config, ILog logger)
            : base(incomingCall, ownerExtension, config, logger)
        {
        }

        public override void Start()
        {
            // Works on its own copy of the member list, so trying members does not change the
            // config.
            NumbersToDial = new List<string>(Config.Members);
            // The ring timer only runs while the incoming call is not yet connected.
            if (!IncomingCall.CallState.IsInCall())
            {
                RingTimer.Start();
            }
            base.Start();
        }

        protected override void OnOutgoingCallEnded(ICall outgoingCall, CallState state)
        {
            // If the caller has cancelled, the incoming leg is hung up and the strategy completes
            // as failed. The return stops any further member from being dialled.
            if (IncomingCall.CallState == CallState.CallCanceled)
            {
                HungUpIncomingCall();
                OnCompleted(false);
                return;
            }
            // If a member answered, the incoming call is in call and nothing more happens here.
            // Otherwise the timer restarts for the next member.
            if (!IncomingCall.CallState.IsInCall())
            {
                RestartRingTimer();
                if (!TryCallNextMember())
                {
                    OnCompleted(false);
                    HungUpIncomingCall();
                }
            }
        }

        public override string GetStrategyName()
        {
            return "Prioritised hunt";
        }
    }
}
