namespace OPSSDKCommon.Model.Call
{
    public enum CallParty : int
    {
        Caller = 0,
        Callee = 1,
        All = 2,

        // Names the plugin code uses for the members above.
        Both = All
    }
}
