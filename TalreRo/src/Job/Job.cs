using System;
using System.Collections.Generic;
using GarmeNia.Util;

namespace TalreRo.Job {
    /// <summary>
    /// One number to dial. Kept in the JobStore, saved and imported as XML, CSV or text; the
    /// additional parameters come from the columns of an imported CSV file.
    /// </summary>
    public class Job {
        public Job() {
            AdditionalParameters = new List<AParam>();
        }

        public Job(string phoneNumber) : this() {
            JobId = UniqueIdGenerator.GenerateId();
            PhoneNumber = phoneNumber;
            StartTime = DateTime.Now;
            JobState = JobState.Idle;
        }

        public string JobId { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public JobState JobState { get; set; }
        public string Agent { get; set; }
        public List<AParam> AdditionalParameters { get; set; }
    }

    /// <summary>
    /// A named value of a job; the GartaTor script of the job reads it as $Key.
    /// </summary>
    public class AParam {
        public AParam() {}

        public AParam(string key, string value) {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A job made ready to run: the job and its GartaTor script with the agent and audio file
    /// filled in.
    /// </summary>
    public class JobEventArgs : EventArgs {
        public JobEventArgs(Job job, string preparedGartator) {
            Job = job;
            PreparedGartator = preparedGartator;
        }

        public Job Job { get; private set; }
        public string PreparedGartator { get; private set; }
    }
}
