using System.Runtime.Serialization;


namespace VeltaBex.Config.DialPlan
{
	[DataContract]
	public enum RuleDirection
	{
		[EnumMember]
		Inbound,
		[EnumMember]
		Outbound,

        // Names the callers use for the members above.
        Outgoing = Outbound
    }
}
