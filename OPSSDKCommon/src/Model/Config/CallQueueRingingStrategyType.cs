/*
 * How a call queue rings its members: all, random, or priority order.
 */
using System;
namespace OPSSDKCommon.Model.Config
{
    public enum CallQueueRingingStrategyType : int
    {
        RingAll = 0,
        Random = 1,
        PrioritisedHunt = 2
    }
}
