namespace OPSSDKCommon.Model.Route
{
    public enum SessionMode : int
    {
        ForceP2P = 0,
        ForceRelay = 2
    }
}
