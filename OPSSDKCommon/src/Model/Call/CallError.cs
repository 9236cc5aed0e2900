/*
 * Reasons a call failed: small values for local faults and higher values that mirror SIP response
 * status codes.
 */
namespace OPSSDKCommon.Model.Call
{
    public enum CallError : int
    {
        NoError = 0,
        NoResponse = 1,
        SRTPError = 2,
        ConnectionError = 3,
        ParseError = 4,
        RequestFailure = 5,
        UnknownError = 6,
        /// <summary>
        /// From here on, values follow SIP response status codes, so a received status number that
        /// is listed casts directly to its member.
        /// </summary>
        BadRequest = 400,
        Forbidden = 403,
        NotFound = 404,
        RequestTimedOut = 408,
        Gone = 410,
        UnsupportedMediaType = 415,
        TemporarilyUnavailable = 480,
        CallDoesNotExist = 481,
        AddressIncomplete = 484,
        BusyHere = 486,
        NotAcceptableHere = 488,
        RequestPending = 491,
        ServerInternalError = 500,
        NotImplemented = 501,
        BadGateway = 502,
        ServiceUnavailable = 503,
        ServerTimeout = 504,
        MessageTooLarge = 513,
        BusyEverywhere = 600,
        GlobalFailureDecline = 603,
        DoesNotExistAnywhere = 604,
        GlobalFailureNotAcceptable = 606,
        GlobalFailure = 699
    }
}
