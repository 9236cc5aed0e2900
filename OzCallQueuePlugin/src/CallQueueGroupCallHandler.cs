using System;
using System.Threading;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using OzCallQueuePlugin.Log;
using OzCallQueuePlugin.RingingStrategy;
using OzCallQueuePlugin.RingingStrategy.RingingStrategies;
using VeltaBex;
using VeltaBex.Config.CallQueues;
using VeltaBex.GroupCaller;
using GarmeNia;

namespace OzCallQueuePlugin
{
    /// <summary>
    /// Serves one caller of a queue: plays the intro, holds the caller while the members are rung
    /// round after round, and ends the wait at MaximumQueueWaitTime through the stream player.
    /// </summary>
    internal class CallQueueGroupCallHandler : AbstractGroupCallHandler
    {
        private const int RestartDelay = 5000;
        private readonly object sync = new object();
        private readonly CallQueueConfig config;
        private readonly CallQueueStreamPlayer streamPlayer;
        private System.Threading.Timer waitTimer;
        private System.Threading.Timer restartTimer;
        private bool started, timedOut, finished;

        public CallQueueGroupCallHandler(IPBXCall incomingCall, CallQueueExtension ownerExtension, ILog logger, CallQueueConfig config)
            : base(incomingCall, ownerExtension, logger)
        {
            this.config = config;
            RingingStrategy = CreateStrategy();
            streamPlayer = new CallQueueStreamPlayer(incomingCall, config);
            streamPlayer.IntroPlayInFinished += (s, e) => StartRingingMembers();
            streamPlayer.GoodBySpeechCompleted += (s, e) => Finish(GroupQueueResult.MaximumQueueWaitTimeEarned);
            IncomingCall.CallStateChanged += IncomingCall_CallStateChanged;
        }

        private BaseCallQueueRingingStrategy CreateStrategy()
        {
            BaseCallQueueRingingStrategy strategy;
            if (config.RingingStrategy == CallQueueRingingStrategyType.Random)
                strategy = new CallQueueRandom(IncomingCall, OwnerExtension, config, Logger);
            else
                strategy = new CallQueueRingAll(IncomingCall, OwnerExtension, config, Logger);
            strategy.Completed += Strategy_Completed;
            return strategy;
        }

        private void IncomingCall_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (e.State.IsCallEnded())
            {
                Logger.LogWithCode(LogCodes.InfoGroupStoppped_CallerHungUp, OwnerExtension.ExtensionID);
                Finish(GroupQueueResult.CallerHungUp);
                return;
            }
            lock (sync)
            {
                if (started || !e.State.IsRinging())
                    return;
                started = true;
                // A maximum wait time of 0 sets no limit.
                if (config.MaximumQueueWaitTime > 0)
                    waitTimer = new System.Threading.Timer(WaitTimeEarned, null, config.MaximumQueueWaitTime * 1000, Timeout.Infinite);
            }
            streamPlayer.TryPlayIntroPrompt();
        }

        private void StartRingingMembers()
        {
            lock (sync)
            {
                if (timedOut || finished)
                    return;
            }
            Logger.LogWithCode(LogCodes.DebugStartToCallGroup, OwnerExtension.ExtensionID, RingingStrategy.GetStrategyName());
            RingingStrategy.Start();
        }

        private void Strategy_Completed(object sender, VoIPEventArgs<bool> e)
        {
            ((AbstractRingingStrategy)sender).Completed -= Strategy_Completed;
            if (e.Item)
            {
                Logger.LogWithCode(LogCodes.InfoGroupStoppped_MemberAnswered, OwnerExtension.ExtensionID);
                Finish(GroupQueueResult.Success);
                return;
            }
            lock (sync)
            {
                // Nobody answered this round: while the caller waits, the members are rung again.
                if (timedOut || finished || IncomingCall.CallState.IsCallEnded())
                    return;
                Logger.LogWithCode(LogCodes.DebugReStartToCallGroup, OwnerExtension.ExtensionID);
                RingingStrategy = CreateStrategy();
                restartTimer = new System.Threading.Timer(s => StartRingingMembers(), null, RestartDelay, Timeout.Infinite);
            }
        }

        private void WaitTimeEarned(object state)
        {
            lock (sync)
            {
                if (finished)
                    return;
                timedOut = true;
            }
            Logger.LogWithCode(LogCodes.InfoCallQueueStoppped_MaximumQueueWaitTimeEarned, OwnerExtension.ExtensionID, config.MaximumQueueWaitTime);
            ((BaseCallQueueRingingStrategy)RingingStrategy).Stop();
            streamPlayer.MaximumWaitTimeEarned();
        }

        private void Finish(GroupQueueResult result)
        {
            lock (sync)
            {
                if (finished)
                    return;
                finished = true;
                if (waitTimer != null) waitTimer.Dispose();
                if (restartTimer != null) restartTimer.Dispose();
            }
            IncomingCall.CallStateChanged -= IncomingCall_CallStateChanged;
            OnCompleted(new VoIPEventArgs<GroupQueueResult>(result));
        }
    }
}
