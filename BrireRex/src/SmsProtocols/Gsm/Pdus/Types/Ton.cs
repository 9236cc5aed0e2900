/*
 * GSM type-of-number codes 0 to 7, which fit a three-bit field.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    internal enum Ton
    {
        Unknown = 0,
        International = 1,
        NationalNumber = 2,
        NetworkSpecificNumber = 3,
        SubscriberNumber = 4,
        Alphanumeric = 5,
        AbbreviatedNumber = 6,
        ReservedForExtension = 7
    }
}
