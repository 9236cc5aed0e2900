/*
 * Lists ring group kinds: in a standard group the first to answer takes the call, in a conference
 * group everyone who answers joins.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.RingGroup
{
    [DataContract]
    public enum RingGroupType
    {
        [EnumMember]
        [Display(Name = "Standard ring group", Description = "All parties ring, whoever picks up the phone first takes the call.")]
        Standard,
        [EnumMember]
        [Display(Name = "Conference group", Description = "All parties who pick up the call take part in a conference call.")]
        Conference
    }
}
