/*
 * Simplified delivery-report outcome; Unknown is zero, the default.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    enum DeliveryReportStatusCode
    {
        Unknown = 0,
        Successfull = 1,
        Rejected = 2,
        UnDeliverable = 3,

    }
}
