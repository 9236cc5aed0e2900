/*
 * Lists the outcomes of an HTTP send, from success or pending to kinds of failure.
 */
namespace GarmeNia.Http.Context
{
    public enum HttpSendStatus
    {
        OK,
        Pending,
        ConnectionFailure,
        InvalidURI,
        ProtocolError,        
        Error,
        Timeout
    }
}
