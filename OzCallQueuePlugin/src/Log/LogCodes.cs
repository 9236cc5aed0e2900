/*
 * Numeric log codes in the 27000 range for the maximum wait time, service lifecycle, group calling
 * and why a queue or group stopped. Values are explicit, so each member keeps its number when
 * others are added or reordered.
 */
namespace OzCallQueuePlugin.Log
{
    enum LogCodes
    {
        //Call queue properties
        InfoMaximumQueueWaitTimeEarned = 27000,

        //Service logs ------------------------------------------------

        //Debug
        DebugStartToCallGroup = 27001,

        //Info
        InfoServiceStopped = 27002,
        InfoServiceStopping = 27003,
        InfoServiceStarted = 27004,
        InfoServiceStarting = 27005,
        InfoServiceIntializing = 27006,
        InfoServiceIntialized = 27007,
        InfoAddCallQueue = 27008,
        DebugReStartToCallGroup = 27009,
        InfoCallQueueStoppped_MaximumQueueWaitTimeEarned = 27010,
        InfoGroupStoppped_CallerHungUp = 27011,
        InfoGroupStoppped_MemberAnswered = 27012,
    }
}
