/*
 * Kinds of change reported about a routed message, numbered 0 to 2.
 */
namespace VeltaBex.Message
{
    public enum MessageRoutingAction
    {
        DeliveryStatusChanged,
        DestinationChanged,
        CallbackIdSet
    }
}
