/*
 * SMPP transaction lifecycle states; Created is the zero default.
 */
namespace BrireRex.SmsProtocols.Smpp.Session
{
    enum TransactionState
    {
        Created,
        Processing,
        Terminated,
        Timedout,
        Completed
    }
}
