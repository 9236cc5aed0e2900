/*
 * Address types with explicit byte values, e.g. International 145 (0x91).
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    internal enum OzTypeOfAddress
    {
        International = 145,   
        National = 129,        
        AlphaNumeric = 208,
        Unknown = 209,
    }
}
