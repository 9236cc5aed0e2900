/*
 * SMPP numbering-plan indicator values as hex constants, e.g. WapClient 0x12 is 18.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public enum NPI
    {
        Unknown = 0,
        ISDN = 0x01,
        Data = 0x03,
        Telex = 0x04,
        LandMobile = 0x06,
        National = 0x08,
        Private = 0x09,
        ERMES = 0x0a,
        Internet = 0x0e,
        WapClient = 0x12
    }
}
