/*
 * Relays recording start and completion reports to whoever subscribed to the matching events, and
 * is exported through MEF as the recording notification service.
 */
using System;
using System.ComponentModel.Composition;
using VeltaBex.CallRecording;

namespace MelleTra.CallRecording
{
    [Export(typeof(ICallRecordingNotificationService))]
    class CallRecordingNotificationService : ICallRecordingNotificationService
    {
        public event EventHandler<CallRecordingInfo> CallRecordingCompleted;
        public event EventHandler<CallRecordingInfo> CallRecordingStarted;

        public void NotifyCallRecordingCompleted(CallRecordingInfo callRecordingInfo)
        {
            // The handler is copied first so that an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            var handler = CallRecordingCompleted;
            if (handler != null)
            {
                handler(this, callRecordingInfo);
            }
        }

        public void NotifyCallRecordingStarted(CallRecordingInfo callRecordingInfo)
        {
            var handler = CallRecordingStarted;
            if (handler != null)
            {
                handler(this, callRecordingInfo);
            }
        }
    }
}
