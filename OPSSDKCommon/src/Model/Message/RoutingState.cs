/*
 * Message routing result, distinct from Route.RoutingState of the same name.
 */
namespace OPSSDKCommon.Model.Message
{
    public enum RoutingState : int
    {
        DestinationNotFound = 0,
        DestinationAccepted = 1
    }
}
