using System.Runtime.Serialization;


namespace VeltaBex.Config.DialPlan
{
	/// <summary>
	/// Kind of target that a dialplan rule routes to.
	/// </summary>
	[DataContract]
	public enum DestinationType
	{
		[EnumMember]
		Any,
		[EnumMember]
		Extension,
		[EnumMember]
		OutsideLine,
		[EnumMember]
		Dialed,
		[EnumMember]
		Disconnect,
		[EnumMember]
		VoiceMail,

        // A name ZenvoNo uses with no counterpart above; nothing here produces it.
        MyPhoneApp = 100
	}
}
