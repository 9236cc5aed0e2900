/*
 * Lists the comparisons a dial-plan condition can make, including pattern, substring, equality and
 * length checks.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Config.DialPlan.Conditions
{
	[DataContract]
	public enum ConditionOperator
	{
		[EnumMember]
		Matches,
		[EnumMember]
		StartsWith,
		[EnumMember]
		EndsWith,
		[EnumMember]
		Contains,
		[EnumMember]
		Equals,
		[EnumMember]
		Length,
		[EnumMember]
		LengthMin,
		[EnumMember]
		LengthMax,
		[EnumMember]
		NotEqual
    }
}
