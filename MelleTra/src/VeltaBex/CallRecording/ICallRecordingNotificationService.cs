/*
 * Declares events that subscribers attach to for call-recording start and completion, together
 * with matching Notify methods that take the same CallRecordingInfo.
 */
using System;

namespace VeltaBex.CallRecording
{
    public interface ICallRecordingNotificationService
    {
        event EventHandler<CallRecordingInfo> CallRecordingStarted;
        event EventHandler<CallRecordingInfo> CallRecordingCompleted;

        void NotifyCallRecordingCompleted(CallRecordingInfo callRecordingInfo);
        void NotifyCallRecordingStarted(CallRecordingInfo callRecordingInfo);
    }
}
