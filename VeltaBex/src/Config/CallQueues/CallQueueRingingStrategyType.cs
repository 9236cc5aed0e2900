/*
 * Lists the ringing strategies of a call queue with their display names. Random is 1 here but 2 in
 * RingingStrategyType, so the two enums must not be converted by number.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Settings;

namespace VeltaBex.Config.CallQueues
{
    [DataContract]
    public enum CallQueueRingingStrategyType
    {
        #region CallQueueStrategyTypeEnum
        [EnumMember]
        [Display(Name = "Ring all")]
        RingAll,

        [EnumMember]
        [Display(Name = "Random")]
        Random,

        [EnumMember]
        [Display(Name = "Prioritized hunt")]
        PrioritisedHunt
        #endregion
    }
	
}
