/*
 * Rings every eligible member of the ring group at the same time. When CallBusyMembers is off,
 * members that GetAvailableMembers drops based on the active sessions are skipped. The strategy
 * fails when nothing could be dialled, or when the last outgoing call ends without the incoming
 * call connecting.
 */
using System.Collections.Generic;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.RingGroup;
using VeltaBex.GroupCaller;

namespace ZenvoNo.RingGroup.RingingStrategy.RingingStrategies
{
    class RingingGroupRingAll : BaseRingingGroupRingingStrategy
    {
        public RingingGroupRingAll(Ozeki.VoIP.PBX.IPBXCall incomingCall, IExtension ownerExtension, RingingGroupConfig config, ILog logger)
            : base(incomingCall, ownerExtension, config, logger)
        {
        }

        public override void Start()
        {
            // The Started flag makes repeated Start calls do nothing, so members are not dialled
            // twice.
            if (Started)
            {
                return;
            }
            Started = true;
            NumbersToDial = new List<string>(Config.Members);

            // With CallBusyMembers set, the full member list is dialled. Otherwise only the
            // members GetAvailableMembers returns are dialled.
            NumbersToDial = Config.CallBusyMembers ? NumbersToDial : StrategyHelpers.GetAvailableMembers(NumbersToDial, CallManager.ActiveSessions);
            if (!IncomingCall.CallState.IsInCall())
            {
                RingTimer.Start();
            }
            // If no member could be called, the strategy completes as failed and the caller is
            // hung up right away.
            if (!TryCallAllMember())
            {
                OnCompleted(false);
                HungUpIncomingCall();
            }
        }

        protected override void OnOutgoingCallEnded(ICall outgoingCall, CallState state)
        {
            // Fails only when the last outgoing call has ended and none of them connected the
            // caller; earlier hang-ups by individual members are ignored.
            if (OutgoingCalls.Count == 0 && !IncomingCall.CallState.IsInCall())
            {
                OnCompleted(false);
                HungUpIncomingCall();
            }
        }

        public override string GetStrategyName()
        {
            return "Ring all";
        }
    }
}
