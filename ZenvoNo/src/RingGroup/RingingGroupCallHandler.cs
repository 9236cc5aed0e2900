/*
 * Runs one incoming call to a ring group. The constructor takes a ringing strategy from
 * RingingGroupStrategyFactory and subscribes to the strategy's Completed event and to the incoming
 * call's state changes. When the caller's call reaches a ringing state, the strategy starts
 * ringing members. When the strategy completes, the handler maps its result to a GroupQueueResult,
 * raises Completed, and then unsubscribes from both events. HangUpRootCall passes through to the
 * strategy only when that strategy is a BaseRingingGroupRingingStrategy.
 */
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using ZenvoNo.RingGroup.RingingStrategy;
using VeltaBex.Config.RingGroup;
using VeltaBex.GroupCaller;
using VeltaBex.Log;
using GarmeNia;
using System.Threading;

namespace ZenvoNo.RingGroup
{
    internal class RingingGroupCallHandler : AbstractGroupCallHandler
    {
        /// <summary>
        /// Holds 0 until Dispose runs and 1 afterwards. It is changed only through
        /// Interlocked.Exchange.
        /// </summary>
        private int isDisposed;

        public RingingGroupCallHandler(IPBXCall pbxCall, IExtension ownerExtension, ILog logger, RingingGroupConfig config)
            : base(pbxCall, ownerExtension, logger)
        {
            RingingStrategy = RingingGroupStrategyFactory.Get(pbxCall, ownerExtension, config, logger);

            RingingStrategy.Completed += RingingStrategy_Completed;

            IncomingCall.CallStateChanged += IncomingCall_CallStateChanged;
        }

        private void IncomingCall_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            // Members are rung only once the incoming call is ringing, not when the handler is
            // constructed.
            if (CallStateEx.IsRinging(e.State))
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.StartingRingGroupLogStrategy,
                        IncomingCall.Owner.ExtensionID, RingingStrategy.GetStrategyName());

                RingingStrategy.Start();
            }

        }

        private void RingingStrategy_Completed(object sender, Ozeki.VoIP.VoIPEventArgs<bool> e)
        {
            // The order matters: an answer wins, then a caller hang-up is reported as RingGroupNobodyAnswered,
            // as are members that are finished, each with its own log line.
            if (e.Item)
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.RingingStrategyAnsweredToCall, OwnerExtension.ExtensionID);
                // An answer by any member counts as success.
                OnCompleted(new VoIPEventArgs<GroupQueueResult>(GroupQueueResult.Success));
            }
            else if(CallStateEx.IsCallEnded(IncomingCall.CallState)){
                ILogEx.LogWithCode(Logger, PBXLogCodes.CallerHungup, OwnerExtension.ExtensionID, IncomingCall.DialInfo.Dialed);
                OnCompleted(new VoIPEventArgs<GroupQueueResult>(GroupQueueResult.RingGroupNobodyAnswered));
            }
            else
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.MembersAreFinished, OwnerExtension.ExtensionID, IncomingCall.DialInfo.Dialed);
                OnCompleted(new VoIPEventArgs<GroupQueueResult>(GroupQueueResult.RingGroupNobodyAnswered));
            }
            // Unsubscribing after the result is raised means later call state changes no longer
            // start the strategy from this handler.
            Dispose();                   
        }

        public bool HangUpRootCall(ICall call)
        {
            var ringingStrategy = RingingStrategy as BaseRingingGroupRingingStrategy;
            // This is true only when the strategy is a BaseRingingGroupRingingStrategy and one of
            // its outgoing calls has the given call's ID; in that case the strategy has already
            // hung up the root call. Any other strategy type gives false.
            var calleeIsEstablished = ringingStrategy != null && ringingStrategy.HangUpRootCall(call);
            return calleeIsEstablished;
        }

        private void Dispose()
        {
            // Exchange stores 1 and returns the previous value. Only the first call sees 0 and
            // goes on to unsubscribe, so a repeated Dispose does nothing.
            if (Interlocked.Exchange(ref isDisposed, 1) != 0)
            {
                return;
            }
            IncomingCall.CallStateChanged -= IncomingCall_CallStateChanged;
            RingingStrategy.Completed -= RingingStrategy_Completed;
        }
    }
}
