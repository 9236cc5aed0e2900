/*
 * Which side of a call an operation targets, or both sides.
 */
namespace OPSSDKCommon.Model.Call
{
    public enum CallParty : int
    {
        Caller = 0,
        Callee = 1,
        All = 2
    }
}
