/*
 * Rings queue members one at a time in a shuffled order and hands the dialing to the base
 * strategy. Unlike ring-all, it does not filter out busy members.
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
    internal class CallQueueRandom : BaseCallQueueRingingStrategy
    {
        public CallQueueRandom(IPBXCall incomingCall, IExtension ownerExtension, CallQueueConfig config, ILog logger) :
            base(incomingCall, ownerExtension, config, logger)
        {
        }

        public override void Start()
        {
            NumbersToDial = new List<string>(Config.Members);
            // The config's member list is copied before shuffling, so Config.Members itself is
            // never passed to Randomize.
            NumbersToDial = new List<string>(StrategyHelpers.Randomize(NumbersToDial));

            base.Start();
        }

        protected override void OnOutgoingCallEnded(ICall outgoingCall, CallState state)
        {
            // Once the caller's call has completed, no further member is tried and the strategy
            // completes with false.
            if (IncomingCall.CallState == CallState.Completed)
            {
                HungUpIncomingCall();
                OnCompleted(false);
                return;
            }

            // Otherwise the next shuffled member is rung; when none is left the strategy completes
            // with false.
            if (!TryCallNextMember())
            {
                OnCompleted(false);
                return;
            }
        }

        public override string GetStrategyName()
        {
            return "Random one-by-one";
        }

    }
}
