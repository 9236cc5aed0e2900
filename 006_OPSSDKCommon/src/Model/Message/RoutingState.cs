namespace OPSSDKCommon.Model.Message
{
    public enum RoutingState : int
    {
        DestinationNotFound = 0,
        DestinationAccepted = 1,

        // Names the plugin code uses for the members above.
        Failed = DestinationNotFound,
        Ok = DestinationAccepted
    }
}
