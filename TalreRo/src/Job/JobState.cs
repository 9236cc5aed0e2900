/*
 * Numbered states a job can be in; JobStore checks Idle to find waiting jobs.
 */
namespace TalreRo.Job {
    public enum JobState {
        Idle = 0,
        InProgress = 1,
        InCall = 2,
        Error = 3,
        Cancelled = 4,
        NotAnswered = 5,
        NotFound = 6,
        Busy = 7,
        Completed = 8
    }
}
