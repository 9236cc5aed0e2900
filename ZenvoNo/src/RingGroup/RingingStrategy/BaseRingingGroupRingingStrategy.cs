/*
 * Forms the shared base for ring group strategies that use a config and a per-member ring timer.
 * The constructor sizes a timer from RingTime in seconds, and a subclass can rerun it through
 * RestartRingTimer. When the timer elapses, it hangs up outgoing member calls that are still
 * ringing or in setup. Start drops busy members unless the config allows calling them.
 * HangUpRootCall finds an outgoing call by its CallID and then hangs up the root caller, walking
 * up through an enclosing ring group when there is one. Dispose runs its teardown once.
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
using System;
using System.Threading;
using System.Timers;

namespace ZenvoNo.RingGroup.RingingStrategy
{
    internal abstract class BaseRingingGroupRingingStrategy : AbstractRingingStrategy
    {
        /// <summary>
        /// Holds 0 until Dispose runs and 1 afterwards. It is set with Interlocked.Exchange so
        /// teardown happens once, and RestartRingTimer checks it so the timer cannot be restarted
        /// after disposal.
        /// </summary>
        private int isDisposed;

        protected RingingGroupConfig Config
        {
            get;
            set;
        }

        protected System.Timers.Timer RingTimer
        {
            get;
            private set;
        }

        /// <summary>
        /// The last base argument is true only for a ring group whose type is Conference.
        /// </summary>
        protected BaseRingingGroupRingingStrategy(IPBXCall incomingCall, IExtension ownerExtension,
            RingingGroupConfig ringingGroupConfig, ILog logger)
            : base(incomingCall, ownerExtension, logger, ringingGroupConfig.RingGroupType == RingGroupType.Conference)
        {
            Config = ringingGroupConfig;
            // Interval is in milliseconds and RingTime is in seconds, so a RingTime of 20 gives
            // 20000. The new timer is not started here.
            RingTimer = new System.Timers.Timer { Interval = 1000 * Config.RingTime };
            RingTimer.Elapsed += RingTimerOnElapsed;
        }

        public override void Start()
        {
            // Unless CallBusyMembers is set, NumbersToDial is narrowed to the members that
            // StrategyHelpers reports as available against the active sessions. This happens
            // before base.Start, so base.Start sees the narrowed list.
            NumbersToDial = Config.CallBusyMembers ? NumbersToDial : StrategyHelpers.GetAvailableMembers(NumbersToDial, CallManager.ActiveSessions);
            base.Start();
        }

        public bool HangUpRootCall(ICall outgoingCall)
        {          
            foreach (ICall call in OutgoingCalls)
            {
                // Calls are matched by CallID, not by reference.
                if(call.CallID == outgoingCall.CallID)
                {
                    HangUpRootCall();
                    return true;
                }
            }

            return false;
        }

        public void HangUpRootCall()
        {
            // This is the other call in the incoming call's session. When a RingingGroupExtension
            // owns it, that ring group is told to hang up its own root, so the hang-up climbs
            // through nested ring groups to the outermost caller.
            var mainCall = this.CallManager.SessionContainer.GetOtherCall(IncomingCall);
                if (mainCall != null && mainCall.Owner.Type == RingingGroupExtension.TypeName)
                {                    
                    var ringGroupExt = mainCall.Owner as RingingGroupExtension;
                    if (ringGroupExt != null)
                    {
                        ringGroupExt.HangUpRootCall( mainCall as ICall);
                        return;
                    }
                }
                // This is reached when there is no other call, when its owner type is not the ring
                // group type, or when the owner is not a RingingGroupExtension instance.
                IncomingCall.HangUp();
        }

        private void RingTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // The timer is stopped first so it does not keep firing; it runs again only through
            // RestartRingTimer.
            RingTimer.Stop();
            foreach (var call in OutgoingCalls)
            {
                // Only calls that are still ringing or in setup are hung up; answered or ended
                // calls are left as they are.
                if (CallStateEx.IsRinging(call.CallState) || CallStateEx.IsInSetupCall(call.CallState))
                {
                    ILogEx.LogWithCode(Logger, PBXLogCodes.MemberRingTimeOut, Config.RingTime, call.DialInfo.Dialed);
                    call.HangUp();
                }
            }
        }

        protected void RestartRingTimer()
        {
            // Setting Interval restarts a running countdown; Start runs it again once a member's
            // ring time ran out and stopped it. A disposed strategy leaves it stopped.
            if (isDisposed != 0)
                return;
            RingTimer.Interval = 1000 * Config.RingTime;
            RingTimer.Start();
        }

        protected override void OnMemberAnswered(ICall outgoingCall)
        {
            // The timer is stopped before the base handling so no ring timeout fires for this
            // strategy once a member has answered.
            RingTimer.Stop();
            base.OnMemberAnswered(outgoingCall);
        }

        protected override void Dispose()
        {
            if (Interlocked.Exchange(ref isDisposed, 1) != 0)
            {
                return;
            }
            // The handler is detached and the timer disposed only on the first Dispose call.
            RingTimer.Elapsed -= RingTimerOnElapsed;
            RingTimer.Dispose();
            base.Dispose();
        }
    }
}
