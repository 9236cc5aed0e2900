using System.Runtime.Serialization;

namespace VeltaBex.Config.DialPlan
{
	/// <summary>
	/// Kinds of call source that a rule can match.
	/// </summary>
	[DataContract]
	public enum SourceType
	{
		[EnumMember]
		Any,
		[EnumMember]
		AnyExtension,
		[EnumMember]
		AnyOutsideLine,
		[EnumMember]
		Extension,
		[EnumMember]
		OutsideLine,
		[EnumMember]
		Range,
        [EnumMember]
        CallerTypes,
        [EnumMember]
        System,

        // A name ZenvoNo uses with no counterpart above; nothing here produces it.
        None = 100
    }
}
