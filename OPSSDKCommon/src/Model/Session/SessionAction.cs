/*
 * Operations on an active session, including hold, transfers, forwarding, DTMF and hangup.
 */
namespace OPSSDKCommon.Model.Session
{
    public enum SessionAction : int
    {
        Close = 0,
        Hold = 1,
        UnHold = 2,
        AttendedTransfer = 3,
        BlindTransfer = 4,
        Forward = 5,
        SendDtmf = 6,
        Hangup = 7
    }
}
