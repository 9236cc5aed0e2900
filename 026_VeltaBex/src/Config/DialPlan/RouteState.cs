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

        // Name 025 uses for the member above.
        Ringing = Normal,
        // Names 025 uses with no counterpart above; nothing here produces them.
        Connected = 100, NoneRoute
	}
}
