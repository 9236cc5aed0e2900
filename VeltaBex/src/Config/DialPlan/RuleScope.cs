using System.Runtime.Serialization;


namespace VeltaBex.Config.DialPlan
{
	[DataContract]
	public enum RuleScope
	{
		[EnumMember]
		Calls,
		[EnumMember]
		Messages,

        // Names ZenvoNo uses with no counterpart above; nothing here produces them.
        Transfer = 100, Unmated
	}
}
