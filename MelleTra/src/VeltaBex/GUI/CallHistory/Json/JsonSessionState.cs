/*
 * Lists session states for the JSON call-history types, each pinned to a fixed integer value.
 */
namespace VeltaBex.GUI.CallHistory.Json
{
    public enum JsonSessionState : int
    {
        Ringing = 0,

        Hold = 1,

        Transfer = 2,

        Completed = 3,

        Error = 4,

        InCall = 5,

        Busy = 6,

        Route = 7
    }
}
