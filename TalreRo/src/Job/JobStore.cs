/*
 * Keeps the jobs for each id in an in-memory map and caches one store per id in a static map. Each
 * store persists its jobs as XML beside the executing assembly. Creating a store starts a
 * ten-minute timer that rewrites {id}_jobinfo.xml, then loads that file if it exists, so jobs
 * outlive a restart. Callers add, replace, remove and query jobs, including filtered, sorted and
 * paged views, and can export to a temporary file through the shared JobSerializer.
 * ExtensionKilled ends a store by stopping the timer, dropping it from the cache and deleting the
 * file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using log4net;
using TalreRo.Log;
using GarmeNia;
using GarmeNia.Concurrent;

namespace TalreRo.Job {
    internal class JobStore {
        #region Static

        /// <summary>
        /// Cache of stores keyed by id, shared by every caller in the process.
        /// </summary>
        private static ConcurrentDictionaryEx<string, JobStore> _stores = new ConcurrentDictionaryEx<string, JobStore>();
        /// <summary>
        /// Returns the cached store for the id, or builds one (which loads any saved file) and
        /// caches it.
        /// </summary>
        public static JobStore GetInstance(string id) {
            JobStore store;

            if (_stores.TryGetValue(id, out store))
                return store;

            store = new JobStore(id);
            _stores.TryAdd(id, store);
            return store;
        }

        #endregion

        #region Events
        /// <summary>
        /// Raised after DeserializeFromFile reads a file without error; when that happens inside
        /// the constructor no handler can be attached yet, since the instance has not been
        /// returned.
        /// </summary>
        public event EventHandler JobsAdded;
        #endregion

        #region Private member fields

        private readonly string _path;
        private readonly string _id;
        private readonly ConcurrentDictionaryEx<string, Job> _jobs;
        private readonly JobSerializer _jobSerializer;
        private readonly Timer _serializerTimer;
        private readonly ILog _logger;
        /// <summary>
        /// Taken by the query methods only; the add, modify, remove and clear methods do not lock
        /// it.
        /// </summary>
        private readonly object _lockObj;

        #endregion

        #region C'tor

        private JobStore(string id) {
            _id = id;
            _path = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
            _logger = LogManager.GetLogger("TalreRo.JobStore");
            _lockObj = new object();
            _jobs = new ConcurrentDictionaryEx<string, Job>();
            _jobSerializer = JobSerializer.Instance;
            // 600000 ms is ten minutes between periodic saves; the first save comes only after one
            // full interval.
            _serializerTimer = new Timer(600000);
            _serializerTimer.Elapsed += SerializeJobs;
            _serializerTimer.Start();
            // Same file name that SerializeJobs writes and ExtensionKilled deletes.
            string trackedFilePath = Path.Combine(_path, string.Format("{0}_jobinfo.xml", _id));
            if (File.Exists(trackedFilePath)) {
                DeserializeFromFile(trackedFilePath);
            }
        }

        #endregion

        #region Public methods
        public void AddJob(Job job) {
            _jobs.TryAdd(job.JobId, job);
        }

        public Job GetJob(string id) {
            Job job;
            _jobs.TryGetValue(id, out job);
            return job;
        }

        public void ClearJobs() {
            _jobs.Clear();
        }

        /// <summary>
        /// Removes first and then adds, so a job already stored under this JobId is replaced by the
        /// given object.
        /// </summary>
        public void ModifyJob(Job job) {
            _jobs.TryRemove(job.JobId);
            _jobs.TryAdd(job.JobId, job);
        }

        public void RemoveJob(string id) {
            _jobs.TryRemove(id);
        }


        /// <summary>
        /// With no criteria, returns the map's values directly; otherwise returns a lazy Where over
        /// them.
        /// </summary>
        public IEnumerable<Job> GetJobs(Func<Job, bool> criteria = null) {
            lock (_lockObj) {
                return (criteria == null ? (IEnumerable<Job>)_jobs.Values : _jobs.Values.Where(criteria));
            }
        }

        /// <summary>
        /// The search term is lowercased and matched as a substring of the phone number (compared
        /// as stored), of the lowercased state name, or of the lowercased agent. Paging skips
        /// pageIndex * itemsPerPage items after sorting, so pageIndex 2 with 20 per page returns
        /// items 41 to 60.
        /// </summary>
        public IEnumerable<Job> GetJobs(int pageIndex, int itemsPerPage, string searchCriteria, string orderby, bool ascending) {
            lock (_lockObj) {
                IEnumerable<Job> jobs = _jobs.Values;
                if (!string.IsNullOrEmpty(searchCriteria)) {
                    searchCriteria = searchCriteria.ToLower();
                    jobs = jobs.Where(job =>
                        (job.PhoneNumber != null && job.PhoneNumber.IndexOf(searchCriteria) != -1) ||
                        (job.JobState.ToString().ToLower().IndexOf(searchCriteria) != -1) ||
                        (job.Agent != null && job.Agent.ToLower().IndexOf(searchCriteria) != -1));
                }
                // No orderby sorts by StartTime, the same as "Date added"; an orderby matching no
                // case below leaves the jobs filtered but neither sorted nor paged.
                if (string.IsNullOrEmpty(orderby)) {
                    jobs = ascending ? jobs.OrderBy(job => job.StartTime).Skip(pageIndex * itemsPerPage).Take(itemsPerPage) : jobs.OrderByDescending(job => job.StartTime).Skip(pageIndex * itemsPerPage).Take(itemsPerPage);
                } else {
                    switch (orderby) {
                        case "Date added":
                            jobs = ascending ? jobs.OrderBy(job => job.StartTime).Skip(pageIndex * itemsPerPage).Take(itemsPerPage) : jobs.OrderByDescending(job => job.StartTime).Skip(pageIndex * itemsPerPage).Take(itemsPerPage);
                            break;
                        case "Date completed":
                            jobs = ascending ? jobs.OrderBy(job => job.EndTime).Skip(pageIndex * itemsPerPage).Take(itemsPerPage) : jobs.OrderByDescending(job => job.EndTime).Skip(pageIndex * itemsPerPage).Take(itemsPerPage);
                            break;
                        case "Phone number":
                            jobs = ascending ? jobs.OrderBy(job => job.PhoneNumber).Skip(pageIndex * itemsPerPage).Take(itemsPerPage) : jobs.OrderByDescending(job => job.PhoneNumber).Skip(pageIndex * itemsPerPage).Take(itemsPerPage);
                            break;
                        case "Handling agent":
                            jobs = ascending ? jobs.OrderBy(job => job.Agent).Skip(pageIndex * itemsPerPage).Take(itemsPerPage) : jobs.OrderByDescending(job => job.Agent).Skip(pageIndex * itemsPerPage).Take(itemsPerPage);
                            break;
                        case "Status":
                            // JobState sorts by its numeric value, so ascending puts Idle (0)
                            // first and Completed (8) last.
                            jobs = ascending ? jobs.OrderBy(job => job.JobState).Skip(pageIndex * itemsPerPage).Take(itemsPerPage) : jobs.OrderByDescending(job => job.JobState).Skip(pageIndex * itemsPerPage).Take(itemsPerPage);
                            break;
                    }
                }
                return jobs;
            }
        }

        /// <summary>
        /// True when at least one stored job is Idle.
        /// </summary>
        public bool HasIdleJobs() {
            lock (_lockObj) {
                return _jobs.Values.Count(job => job.JobState == JobState.Idle) > 0;
            }
        }

        /// <summary>
        /// Merges the file's jobs into the map by JobId and then raises JobsAdded. Any failure,
        /// such as a missing file or an unsupported extension, is logged with the path and not
        /// rethrown, and then no event is raised.
        /// </summary>
        public void DeserializeFromFile(string filePath) {
            try {
                var jobs = _jobSerializer.Deserialize(filePath);
                foreach (var job in jobs)
                    _jobs.TryAdd(job.JobId, job);
                OnJobsAdded(EventArgs.Empty);
            } catch (Exception ex) {
                _logger.LogWithCode(LogCodes.DialerServiceErrorWhileDeserializing, filePath, ex.Message);
            }
        }

        /// <summary>
        /// Exports all jobs to a new temp file, by calling Serialize with no path, and returns that
        /// path, or returns null after logging a failure.
        /// </summary>
        public string SerializeToFile(SerializationFormat format, IEnumerable<string> columns) {
            try {
                return _jobSerializer.Serialize(format, _jobs.Values, columns);
            } catch (Exception ex) {
                _logger.LogWithCode(LogCodes.DialerServiceErrorWhileSerializing, format, ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Deletes the saved file so a store created later for this id starts empty; the periodic
        /// save is stopped, in-memory jobs are cleared and the store is dropped from the cache.
        /// </summary>
        public void ExtensionKilled() {
            // Stopping first keeps later timer ticks from writing the file again after it is
            // deleted.
            _serializerTimer.Stop();
            _stores.TryRemove(_id);
            _jobs.Clear();
            var trackedFilePath = Path.Combine(_path, string.Format("{0}_jobinfo.xml", _id));
            if (File.Exists(trackedFilePath)) {
                try {
                    File.Delete(trackedFilePath);
                } catch {
                    // ignored
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Timer handler that overwrites the store's XML file with all current jobs; null columns
        /// are passed because the XML writer serializes whole Job objects. Errors are logged rather
        /// than thrown.
        /// </summary>
        private void SerializeJobs(object sender, ElapsedEventArgs elapsedEventArgs) {
            try {
                _jobSerializer.Serialize(SerializationFormat.Xml, _jobs.Values, null, Path.Combine(_path, string.Format("{0}_jobinfo.xml", _id)));
            } catch (Exception ex) {
                _logger.LogWithCode(LogCodes.DialerServiceErrorWhileSerializingPeriod, ex.Message);
            }
        }

        /// <summary>
        /// Copies the delegate to a local so an unsubscribe between the null check and the call
        /// cannot lead to invoking null.
        /// </summary>
        private void OnJobsAdded(EventArgs e) {
            var handler = JobsAdded;
            if (handler != null) handler(this, e);
        }
        #endregion
    }
}
