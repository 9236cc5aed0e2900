using System.Runtime.Serialization;


namespace VeltaBex.Config.DialPlan
{
	[DataContract]
	public enum RuleScope
	{
		[EnumMember]
		Calls,
		[EnumMember]
		Messages
	}
}
