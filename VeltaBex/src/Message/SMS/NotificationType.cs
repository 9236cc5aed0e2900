/*
 * SMS notification kinds with explicit values 0 to 4, so reordering keeps their numbers.
 */
namespace VeltaBex.Message.SMS
{
    public enum NotificationType
    {
        OutGoingSms = 0,

        RoutingNotification = 1,

        SubmitNotification = 2,

        DeliveryReport = 3,

        IncomingSms = 4
    }
}
