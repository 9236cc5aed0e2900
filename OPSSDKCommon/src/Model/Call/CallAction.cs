/*
 * Call control operations a client can request, from starting a call through hold and transfers.
 */
namespace OPSSDKCommon.Model.Call
{
    public enum CallAction : int 
    {
        Start = 0,
        Reject = 1,
        Hangup = 2,
        Accept = 3,
        Hold = 4,
        Unhold = 5,
        BlindTransfer = 6,
        AttendedTransfer = 7
    }
}
