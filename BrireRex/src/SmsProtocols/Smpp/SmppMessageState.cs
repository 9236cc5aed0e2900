/*
 * SMPP message_state values, numbered 1 to 8 as in the protocol.
 */
namespace BrireRex.SmsProtocols.Smpp
{
    internal enum SmppMessageState
    {
        ENROUTE = 1,
        DELIVERED = 2,
        EXPIRED = 3,
        DELETED = 4,
        UNDELIVERABLE = 5,
        ACCEPTED = 6,
        UNKNOWN = 7,
        REJECTED = 8
    }
}
