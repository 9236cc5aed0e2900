/*
 * Names each state a call can report, including ringing, hold and completion, plus separate
 * outcomes for a transfer that completes, is not found, is busy or fails.
 */
using Ozeki.VoIP.PBX.Call;

namespace VelneZa.Client.Call
{
    internal enum CallState
    {
        Rejected,
        NotFound,
        Ringing,
        Hold,
        InCall,
        Completed,
        Handled,
        Busy,
        Transfered,
        TransferCompleted,
        NotAcceptableHere,
        Answered,
        TransferNotFound,
        TransferBusy,
        TransferFailed,
    }
}
