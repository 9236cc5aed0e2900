/*
 * Outcome of an SMPP bind attempt; Failed is the zero default.
 */
namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession
{
    internal enum BindResult
    {
        Failed,
        Successfull
    }
}
