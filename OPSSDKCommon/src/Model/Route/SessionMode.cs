/*
 * Session media mode: force peer-to-peer, loose, or force relay.
 */
namespace OPSSDKCommon.Model.Route
{
    public enum SessionMode : int
    {
        ForceP2P = 0,
        Loose = 1,
        ForceRelay = 2
    }
}
