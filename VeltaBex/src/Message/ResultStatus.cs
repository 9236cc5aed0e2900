/*
 * Outcomes of submitting a message; implicit values run from Accepted (0) to Rejected (8).
 */
namespace VeltaBex.Message
{
    public enum ResultStatus
    {
        Accepted,
        Throttled,
        MessageQueueFull,
        Error,
        DestinationNotFound,
        NotAllowed,
        ExtensionNotFound,
        INVALID,
        Rejected
    }
}
