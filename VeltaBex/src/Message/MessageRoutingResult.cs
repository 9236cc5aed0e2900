/*
 * Outcome of routing a message: a destination text plus a routing state.
 */
namespace VeltaBex.Message
{
    public class MessageRoutingResult
    {
        public string ReceiverDestination { get; set; }
        public MessageRoutingState RoutingState { get; set; }

        /// <summary>
        /// The no-argument form means a failed lookup, with an empty destination and
        /// DestinationNotFound.
        /// </summary>
        public MessageRoutingResult()
        {
            ReceiverDestination = "";
            RoutingState = MessageRoutingState.DestinationNotFound;
        }

        /// <summary>
        /// Supplying a destination marks the result DestinationAccepted, even when the string is
        /// empty.
        /// </summary>
        public MessageRoutingResult(string receiverDestination)
        {
            ReceiverDestination = receiverDestination;
            RoutingState = MessageRoutingState.DestinationAccepted;
        }
    }
}
