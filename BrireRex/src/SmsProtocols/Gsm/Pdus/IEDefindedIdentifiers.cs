/*
 * GSM user-data-header element ids; 0 uses an 8-bit, 8 a 16-bit reference.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    enum IEDefindedIdentifiers
    {
        ConcatenatedShortMessage = 0,
        MessageInditcation = 3,
        ConcatenatedShortMessage16 = 8
    }
}
