/*
 * Names the phases of a queued call; each phase decides which call-state changes are acted on.
 */
namespace OzCallQueuePlugin
{
    internal enum CallQueueStates
    {
        Initial = 0,
        AllBusy = 1,
        RingTimeout = 2,
    }
}
