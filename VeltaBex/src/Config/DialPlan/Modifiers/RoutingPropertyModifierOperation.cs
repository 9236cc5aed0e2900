/*
 * Lists how a routing property is changed: replaced, digits added or removed at either end, or by
 * regex.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Config.DialPlan.Modifiers
{
	[DataContract]
	public enum RoutingPropertyModifierOperation
	{
		[EnumMember]
		Replace,
		[EnumMember]
		AddDigitsFront,
		[EnumMember]
		RemoveDigitsFront,
		[EnumMember]
		AddDigitsEnd,
		[EnumMember]
		RemoveDigitsEnd,
		[EnumMember]
		Regex
    }
}
