/*
 * Outcome of routing a call attempt, from calling to the failure kinds.
 */
namespace OPSSDKCommon.Model.Route
{
    public enum RoutingState : int
    {
        Calling = 0,
        NoAnswer = 1,
        Busy = 2,
        NotFound = 3,
        Error = 4
    }
}
