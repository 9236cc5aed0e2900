/*
 * Call direction classification: internal, external, inbound or outbound.
 */
namespace OPSSDKCommon.Model.Session
{
    public enum CallDirection : int
    {
        Internal = 0,
        External = 1,
        Inbound = 2,
        Outbound = 3
    }
}
