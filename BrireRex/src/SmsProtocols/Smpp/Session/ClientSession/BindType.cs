/*
 * SMPP bind modes: send only, receive only, or both.
 */
namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession
{
    enum BindType
    {
        Transmitter,
        Receiver,
        Transceiver
    }
}
