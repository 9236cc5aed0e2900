/*
 * Chooses the ringing strategy object for a call arriving at a ring group. The choice depends only
 * on the config's RingingStrategy value: RingAll, Random and PrioritisedHunt each map to their own
 * strategy class. Any config that is not a RingingGroupConfig, and any other strategy value, ends
 * in ArgumentOutOfRangeException, so callers must pass a ring-group config.
 */
using System;
using log4net;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using ZenvoNo.RingGroup.RingingStrategy.RingingStrategies;
using VeltaBex.Config;
using VeltaBex.Config.RingGroup;
using RingingGroupPrioritisedHunt = ZenvoNo.RingGroup.RingingStrategy.RingingStrategies.RingingGroupPrioritisedHunt;

namespace ZenvoNo.RingGroup.RingingStrategy
{
    class RingingGroupStrategyFactory
    {
        public static VeltaBex.GroupCaller.AbstractRingingStrategy Get(
            IPBXCall incomingCall, IExtension ownerExtension, IBaseExtensionConfig config, ILog logger)
        {
            if (config is RingingGroupConfig)
            {
                // The type check above guarantees this cast is not null.
                var ringingGroupConfig = config as RingingGroupConfig;
                // FindNext groups always ring all members at once, ignoring the configured ringing
                // strategy.
                // VeltaBex's RingGroupType has no FindNext (only Standard and Conference), so this branch cannot apply.
                //if (ringingGroupConfig.RingGroupType == RingGroupType.FindNext)
                //{
                //    return new RingingStrategies.RingingGroupRingAll(incomingCall, ownerExtension, config as RingingGroupConfig,
                //                                            logger);
                //}
                switch (ringingGroupConfig.RingingStrategy)
                {
                    // Every member is dialled in parallel.
                    case RingingStrategyType.RingAll:
                        return new RingingStrategies.RingingGroupRingAll(incomingCall, ownerExtension, config as RingingGroupConfig,
                                                            logger);
                    // Members are dialled one at a time in shuffled order.
                    case RingingStrategyType.Random:
                        return new RingingGroupRandom(incomingCall, ownerExtension, config as RingingGroupConfig,
                                                            logger);
                    // Members are dialled one at a time in the configured order.
                    case RingingStrategyType.PrioritisedHunt:
                        return new RingingGroupPrioritisedHunt(incomingCall, ownerExtension, config as RingingGroupConfig,
                                                            logger);
                    default:
                        // Raised for any strategy value this switch does not name.
                        throw new ArgumentOutOfRangeException();
                }
            }
            // Reached only when the config is not a RingingGroupConfig.
            throw new ArgumentOutOfRangeException();
        }
    }
}
