/*
 * Kinds of incoming GSM PDU, with Unknown for anything else.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    enum InSMSPduType
    {
        SMSDeliver,
        SMSStatusReport,
        SMSSubmitResponse,
        Unknown
    }
}
