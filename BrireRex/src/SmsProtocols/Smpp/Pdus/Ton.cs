/*
 * SMPP type-of-number values; UnspecifiedTON's 1 and 2 match International and National.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public enum Ton //Type of number
    {
        Unknown = 0,
        International = 0x01,
        National = 0x02,
        NetworkSpecific = 0x03,
        SubscriberNumber = 0x04,
        Aphanumeric = 0x05,
        Abbreviated = 0x06
    }
}
