using System;
using System.Security;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Notifications;
using VeltaBex.GartaTor.Responses;

namespace TalreRo.Job {
    /// <summary>
    /// Runs the prepared GartaTor script of one job from the dialer extension ($phonenumber, $agent
    /// and the job's additional parameters are set as variables) and follows the call's outcome in
    /// the job's state.
    /// </summary>
    internal class JobExecutor {
        private readonly string _gartator;
        private readonly string _extensionId;
        private GartaTorEngine _engine;
        private bool _finished;

        public event EventHandler Completed;
        public event EventHandler JobStateChanged;

        public Job Job { get; private set; }

        public JobExecutor(Job job, string preparedGartator, string extensionId) {
            Job = job;
            _gartator = preparedGartator;
            _extensionId = extensionId;
        }

        public void Start() {
            _engine = new GartaTorEngine(new CommandContext(null, _extensionId));
            foreach (var param in Job.AdditionalParameters)
                _engine.SetVar(param.Key, SecurityElement.Escape(param.Value));
            _engine.SetVar("phonenumber", SecurityElement.Escape(Job.PhoneNumber));
            _engine.SetVar("agent", SecurityElement.Escape(Job.Agent ?? string.Empty));
            _engine.NotificationSent += EngineOnNotificationSent;
            _engine.ErrorOccured += EngineOnErrorOccured;
            _engine.Completed += EngineOnCompleted;
            SetState(JobState.InProgress);
            _engine.RunBatch(_gartator);
        }

        public void Stop() {
            SetState(JobState.Cancelled);
            if (_engine != null)
                _engine.Cancel();
        }

        private void EngineOnNotificationSent(object sender, NotificationEventArgs e) {
            if (e.Notification is CallConnectedNotification) {
                SetState(JobState.InCall);
                return;
            }
            var finished = e.Notification as CallFinishedResult;
            if (finished == null)
                return;
            switch (finished.CallState) {
                case "Completed":
                case "Transfered":
                case "TransferCompleted":
                    SetState(JobState.Completed);
                    break;
                case "Busy":
                    SetState(JobState.Busy);
                    break;
                case "NotFound":
                    SetState(JobState.NotFound);
                    break;
                case "RingTimeout":
                case "Rejected":
                case "CallCanceled":
                    SetState(JobState.NotAnswered);
                    break;
                default:
                    SetState(JobState.Error);
                    break;
            }
        }

        private void EngineOnErrorOccured(object sender, CommandResultEventArgs e) {
            SetState(JobState.Error);
        }

        private void EngineOnCompleted(object sender, EventArgs e) {
            lock (this) {
                if (_finished)
                    return;
                _finished = true;
            }
            _engine.NotificationSent -= EngineOnNotificationSent;
            _engine.ErrorOccured -= EngineOnErrorOccured;
            _engine.Completed -= EngineOnCompleted;
            // An answered call that ended without a finished report still counts as done.
            if (Job.JobState == JobState.InProgress || Job.JobState == JobState.InCall)
                Job.JobState = JobState.Completed;
            Job.EndTime = DateTime.Now;
            var handler = Completed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void SetState(JobState state) {
            // The first outcome (or a cancel) is kept; later reports of the same call do not overwrite it.
            if (Job.JobState != JobState.Idle && Job.JobState != JobState.InProgress && Job.JobState != JobState.InCall)
                return;
            Job.JobState = state;
            var handler = JobStateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
