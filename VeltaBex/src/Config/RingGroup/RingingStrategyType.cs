/*
 * Lists ring group strategies in the order RingAll, PrioritisedHunt, Random, which differs from
 * CallQueueRingingStrategyType.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.RingGroup
{
    #region RingingGroup
    [DataContract]
    public enum RingingStrategyType
    {
        [EnumMember]
        RingAll,
        [EnumMember]
        PrioritisedHunt,
        [EnumMember]
        Random
    }
    #endregion
}
