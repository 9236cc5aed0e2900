/*
 * Outcome of routing a message: no destination found (0) or destination accepted (1).
 */
namespace VeltaBex.Message
{
    public enum MessageRoutingState
    {
        DestinationNotFound,
        DestinationAccepted
    }
}
