using System;
using System.Collections.Generic;
using System.Linq;
using TalreRo.Config;

namespace TalreRo.Job {
    /// <summary>
    /// Picks the idle jobs of a store in the order they were added and hands them out while fewer
    /// than MaxSimultaneousCalls jobs run. Behaviours with an agent wait for an agent that no
    /// running job of this dialer holds.
    /// </summary>
    internal class JobScheduler {
        private readonly JobStore _jobStore;
        private readonly object _sync = new object();
        private readonly Dictionary<string, Job> _running = new Dictionary<string, Job>();
        private DialerConfig _config;
        private bool _started;
        private System.Threading.Timer _startTimer;

        public event EventHandler<JobEventArgs> JobPrepared;

        public JobScheduler(JobStore jobStore) {
            _jobStore = jobStore;
        }

        /// <summary>
        /// The first jobs start a second later, once the core service has put the extension (the
        /// calls' source) into the extension container.
        /// </summary>
        public void Start() {
            _started = true;
            _startTimer = new System.Threading.Timer(state => Schedule(), null, 1000, System.Threading.Timeout.Infinite);
        }

        public void ConfigurationChanged(DialerConfig config) {
            _config = config;
            Schedule();
        }

        public void JobsAdded() {
            Schedule();
        }

        public void JobCompleted(Job job) {
            lock (_sync) {
                _running.Remove(job.JobId);
            }
            // Scheduled from the thread pool, so jobs that end at once do not nest one call per job.
            System.Threading.ThreadPool.QueueUserWorkItem(state => Schedule());
        }

        private void Schedule() {
            var prepared = new List<JobEventArgs>();
            lock (_sync) {
                if (!_started || _config == null)
                    return;
                var idleJobs = _jobStore.GetJobs(job => job.JobState == JobState.Idle && !_running.ContainsKey(job.JobId))
                    .OrderBy(job => job.StartTime).ToList();
                foreach (var job in idleJobs) {
                    if (_running.Count >= Math.Max(1, _config.MaxSimultaneousCalls))
                        break;
                    string agent = null;
                    if (NeedsAgent) {
                        agent = (_config.SelectedAgents ?? new List<string>()).FirstOrDefault(a => _running.Values.All(j => j.Agent != a));
                        if (agent == null)
                            break;
                    }
                    job.Agent = agent;
                    job.JobState = JobState.InProgress;
                    _running[job.JobId] = job;
                    prepared.Add(new JobEventArgs(job, PrepareGartator(agent)));
                }
            }
            foreach (var e in prepared) {
                _jobStore.ModifyJob(e.Job);
                var handler = JobPrepared;
                if (handler != null) handler(this, e);
            }
        }

        private bool NeedsAgent {
            get { return _config.DialerBehaviour == DialerBehaviour.TransferToExtension || _config.DialerBehaviour == DialerBehaviour.CustomGartatorWithAgent; }
        }

        private string PrepareGartator(string agent) {
            return (_config.GartatorScript ?? string.Empty)
                .Replace("$[EXT]", System.Security.SecurityElement.Escape(agent ?? string.Empty))
                .Replace("$[AUD]", System.Security.SecurityElement.Escape(_config.SelectedAudioFile ?? string.Empty));
        }
    }
}
