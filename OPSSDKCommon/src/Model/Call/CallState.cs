/*
 * Call lifecycle stages spaced by tens, with Created as the default 0: setup, error, ringing
 * variants, answered and held states, in call, then final outcomes.
 */
namespace OPSSDKCommon.Model.Call
{
    public enum CallState
    {
        Created,
        Setup = 10,

        Error = 20,

        Ringing = 30,
        Queued = 40,
        RingingWithEarlyMedia = 50,
        Forwarding = 60,

        Answered = 70,
        LocalHeld = 80,
        RemoteHeld = 90,
        InactiveHeld = 100,
        Transferring = 110,

        InCall = 120,

        Completed = 130,
        Rejected = 140,
        Cancelled = 150,
        Busy = 160,
        Forwarded = 170,
    }
}
