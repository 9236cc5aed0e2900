using System.Runtime.Serialization;


namespace VeltaBex.Config.DialPlan
{
	/// <summary>
	/// Marks a route as a normal route or a missed call route.
	/// </summary>
	[DataContract]
	public enum RouteState
	{
		[EnumMember]
		Normal,
		[EnumMember]
		Missed,

        // Names ZenvoNo uses with no counterpart above; nothing here produces them, so the normal rules
        // apply at every routing.
        Connected = 100, NoneRoute
	}
}
