using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using TalreRo.Config;
using TalreRo.Job;
using GarmeNia;
using GarmeNia.Concurrent;
using System;
using System.Collections.Concurrent;

namespace TalreRo
{
    /// <summary>
    /// This is the dialer extension. It schedules the jobs of its job store and starts an executor
    /// for every prepared job. Incoming calls are rejected.
    /// </summary>
    public class DialerExtension : IExtension
    {
        public const string ExtensionName = "Dialer extension";

        private DialerConfig _config;

        private JobStore _jobStore;
        private JobScheduler _jobScheduler;

        private ConcurrentList<JobExecutor> _executors;

        /// <summary>
        /// The constructor of the DialerExtension class. The extension "type" value is initialized here.
        /// The constructor also subscribes to the job store and starts the job scheduler.
        /// </summary>
        public DialerExtension(string id, DialerConfig config)
        {
            ExtensionID = id;
            Type = ExtensionName;
            _config = config;
            _jobStore = JobStore.GetInstance(config.ID);
            _jobStore.JobsAdded += JobStoreOnJobsAdded;
            _executors = new ConcurrentList<JobExecutor>();

            // The scheduler gets the config before Start so that it runs with the limits from the
            // config.
            _jobScheduler = new JobScheduler(_jobStore);
            _jobScheduler.JobPrepared += JobSchedulerOnJobPrepared;
            _jobScheduler.ConfigurationChanged(config);
            _jobScheduler.Start();
        }

        /// <summary>
        /// Called by JobStore when new job has arrived
        /// </summary>
        private void JobStoreOnJobsAdded(object sender, EventArgs eventArgs)
        {
            _jobScheduler.JobsAdded();
        }

        /// <summary>
        /// Called by JobScheduler when a job is ready to set up and start
        /// </summary>
        private void JobSchedulerOnJobPrepared(object sender, JobEventArgs jobEventArgs)
        {
            // Each prepared job gets its own executor, kept in the list until it completes or the
            // extension is killed.
            var executor = new JobExecutor(jobEventArgs.Job, jobEventArgs.PreparedGartator, _config.ID);
            executor.Completed += ExecutorOnCompleted;
            executor.JobStateChanged += ExecutorOnJobStateChanged;
            _executors.Add(executor);
            executor.Start();
        }

        /// <summary>
        /// Every state change is written back to the store so that job progress is visible while
        /// the call is running.
        /// </summary>
        private void ExecutorOnJobStateChanged(object sender, EventArgs e)
        {
            var executor = sender as JobExecutor;
            if (executor != null)
            {
                _jobStore.ModifyJob(executor.Job);
            }
        }

        /// <summary>
        /// Called by JobExecutor when a job has finished
        /// </summary>
        private void ExecutorOnCompleted(object sender, EventArgs eventArgs)
        {
            var executor = sender as JobExecutor;
            if (executor == null)
            {
                return;
            }
            // The final state is stored before the scheduler is told, so a freed slot is only
            // refilled after the job is recorded.
            _jobStore.ModifyJob(executor.Job);
            //Let the scheduler know that a job has completed
            _jobScheduler.JobCompleted(executor.Job);
            _executors.TryRemove(executor);
        }

        /// <summary>
        /// Called by CoreService if the extension is removed
        /// </summary>
        public void Killed()
        {
            // The job store is told first, then running executors are stopped and dropped.
            _jobStore.ExtensionKilled();

            //Stop any running executor
            foreach (var executor in _executors)
            {
                executor.Stop();
            }
            _executors.Clear();
        }
        /// <summary>
        /// Called by CoreService if the config is modified
        /// </summary>
        /// <param name="config"></param>
        public void Modify(DialerConfig config)
        {
            _jobScheduler.ConfigurationChanged(config);
        }

        #region Implementation of IExtensionBase

        /// <summary>
        /// This event arrives when a message arrives toward the extension.
        /// </summary>
        /// <param name="message">Message information</param>
        public void OnMessageReceived(Message message)
        {
        }

        /// <summary>
        /// The dialer only places calls, so every incoming call is rejected.
        /// </summary>
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            call.Reject();
        }

        /// <summary>
        /// Get a description of the extension type.
        /// </summary>

        public string Type { get; private set; }

        /// <summary>
        /// The identifier of this extension.
        /// </summary>
        public string ExtensionID { get; private set; }

        #endregion
    }
}
