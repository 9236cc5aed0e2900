using System;
using TalreRo.Job;
using EltaTor.Templates.Grid;

namespace TalreRo.GUI
{
    /// <summary>
    /// Models a row in the jobs' page jobs' grid
    /// </summary>
    class JobGridModel : IGridControlItem
    {
        public string ID { get; set; }
        public string PhoneNumber { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public JobState JobState { get; set; }

        public string Agent { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobGridModel"/> class from the specified <paramref name="job"/>
        /// </summary>
        /// <param name="job">Specifies the job from which the <see cref="JobGridModel"/> should be initialized</param>
        public JobGridModel(Job.Job job)
        {
            this.ID = job.JobId;
            this.PhoneNumber = job.PhoneNumber;
            this.StartTime = job.StartTime;
            // A job whose EndTime ticks are zero, meaning it has no completion time yet, gets a
            // null EndTime so the "Date completed" cell stays empty.
            this.EndTime = job.EndTime.Ticks == 0 ? default(DateTime?) : job.EndTime;
            this.JobState = job.JobState;
            // The agent is copied as plain text here; the grid controller later replaces it with
            // HTML links.
            this.Agent = job.Agent;
        }
    }
}
