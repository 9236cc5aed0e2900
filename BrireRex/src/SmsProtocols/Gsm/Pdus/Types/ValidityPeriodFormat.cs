/*
 * Validity-period format choices; NotPresent is zero, the default.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    enum ValidityPeriodFormat
    {
        NotPresent = 0,
        Relative = 1,
        Absolute = 2,
        Enhanced = 3
    }
}
