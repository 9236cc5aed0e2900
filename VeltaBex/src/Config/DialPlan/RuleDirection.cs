/*
 * Lists whether a dial-plan rule applies to inbound or outbound traffic.
 */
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
	}
}
