/*
 * Rings every queue member at once and completes with false only after the last outgoing call has
 * ended.
 */
using System.Collections.Generic;
using VeltaBex.Config.CallQueues;
using VeltaBex.GroupCaller;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using log4net;

namespace OzCallQueuePlugin.RingingStrategy.RingingStrategies
{
    internal class CallQueueRingAll : BaseCallQueueRingingStrategy
    {
        public CallQueueRingAll(IPBXCall incomingCall, IExtensionBase ownerExtension, CallQueueConfig config, ILog logger) :
            base(incomingCall, ownerExtension, config, logger)
        {
        }

        public override void Start()
        {
            // The Started flag makes repeated Start calls do nothing, so members are never rung
            // twice.
            if (Started)
            {
                return;
            }

            Started = true;

            NumbersToDial = new List<string>(Config.Members);

            // When CallBusyMembers is false, the list is narrowed by
            // StrategyHelpers.GetAvailableMembers using the call manager's active sessions.
            NumbersToDial = Config.CallBusyMembers ? NumbersToDial : StrategyHelpers.GetAvailableMembers(NumbersToDial, CallManager.ActiveSessions);

            // If TryCallAllMember reports failure, the strategy completes with false at once.
            if (!TryCallAllMember())
            {
                OnCompleted(false);
                return;
            }
        }

        protected override void OnOutgoingCallEnded(ICall outgoingCall, CallState state)
        {
            // An ended call leaves the others ringing; the strategy completes only once
            // OutgoingCalls is empty.
            if (OutgoingCalls.Count == 0)
            {
                OnCompleted(false);
                return;
            }
        }

        public override string GetStrategyName()
        {
            return "Ring all";
        }
    }
}
