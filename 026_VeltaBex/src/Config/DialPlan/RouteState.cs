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

        // Name 025 uses for the member above: a rule for a call that was routed and not answered,
        // skipped at a call's first routing.
        Ringing = Missed,
        // Names 025 uses with no counterpart above; nothing here produces them, so the normal rules
        // apply at every routing.
        Connected = 100, NoneRoute
	}
}
