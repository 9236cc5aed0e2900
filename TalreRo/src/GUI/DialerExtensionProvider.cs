using System;
using System.Collections.Generic;
using System.Linq;
using TalreRo.Config;
using TalreRo.Job;
using VeltaBex.CountryCode;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using VeltaBex.GartaTor;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using EltaTor;
using EltaTor.Templates.Notifications;
using GarmeNia.WCF;

namespace TalreRo.GUI
{
    /// <summary>
    /// Exposed as a WCF service under IDialerGUIService; the grid controller calls this provider
    /// through that contract.
    /// </summary>
    [WCFService(typeof(DialerExtensionProvider), typeof(IDialerGUIService))]
    class DialerExtensionProvider : BaseExtensionProvider<IDialerConfigStore, DialerConfig>, IDialerGUIService
    {
        private IDialerConfigStore _dialerConfigStore;

        /// <summary>
        /// Constructor of the dialer extension provider
        /// </summary>
        public DialerExtensionProvider()
        {
            _dialerConfigStore = ServiceLocator.GetService<IDialerConfigStore>();
        }

        public override string DisplayName
        {
            get
            {
                return "Dialer extension";
            }
        }

        public override string ShortDescription
        {
            get
            {
                return "Setup an automated dialer system with the use of this extension.";
            }
        }

        public override string LongDescription
        {
            get
            {
                return "The dialer extension can be used to setup automated call campaigns by using pre-recorded resources (text-to-speech, sound files) or by routing the created calls\r\n" +
                       "to live agents. The dialer extension can also be configured to use GartaTor which lets you capture user input to create a more advanced and interactive call campaign.";
            }
        }

        public override string ConfigGuideURL
        {
            get
            {
                return "http://www.dialer-guide.example/voip-how-to-create-a-dialer-extension-1156.html";
            }
        }

        public override string CategoryIcon
        {
            get
            {
                return "DllResources/TalreRo/GUI/Content/dial_extension_icon.png";
            }
        }

        public override string EnabledIcon
        {
            get
            {
                return "DllResources/TalreRo/GUI/Content/dial_extension_icon_ok.png";
            }
        }

        public override string DisabledIcon
        {
            get
            {
                return "DllResources/TalreRo/GUI/Content/dial_extension_icon_disabled.png";
            }
        }

        public override string DisconnectedIcon
        {
            get
            {
                return "DllResources/TalreRo/GUI/Content/dial_extension_icon_error.png";
            }
        }

        protected override string DetailsControllerName
        {
            get
            {
                return DialerExtensionDetailsController.ControllerName;
            }
        }

        public override string CategoryName
        {
            get
            {
                return "PBX Services";
            }
        }

        public override string TypeName
        {
            get
            {
                return DialerExtension.ExtensionName;
            }
        }

        public override string GetLoggerName(string id)
        {
            return "Extension.DialerExtension." + id;
        }

        public override ExtensionType ExtensionType
        {
            get
            {
                return ExtensionType.Extension;
            }
        }

        /// <summary>
        /// A null id skips the job store and returns only the base notifications.
        /// </summary>
        public override List<NotificationEntry> GetNotifications(string id)
        {
            if (id == null)
            {
                return base.GetNotifications(id);
            }

            var jobStore = JobStore.GetInstance(id);

            // Once no idle jobs remain, only the "all dialed" notice is returned and the base
            // notifications are left out.
            if (!jobStore.HasIdleJobs())
            {
                return new List<NotificationEntry>(new[]{ new NotificationEntry(id, NotificationIds.AllIdleJobsHaveBeenDialed, NotificationLevel.Information, string.Format("Upload your next phone number list from a text file by <a href='/DialerExtensionDetails/DetailsIndex?subMenu=Jobs&id={0}'>clicking here</a>.", id))});
            }

            return base.GetNotifications(id);
        }

        public override ExtensionGUIStatus GetExtensionStatus(string id)
        {
            var details = _dialerConfigStore.Get(id);

            // An unknown extension gives a null status rather than an error status.
            if (details == null)
            {
                return null;
            }

            // Being enabled is the only thing checked, so an enabled extension is reported as
            // connected and a disabled one is shown with an error state.
            if (details.Enabled)
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, "Connected, ready for calls");
            }
            else
            {
                return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, "Disabled");
            }
        }

        #region IDialerGUIService Members

        /// <summary>
        /// Deletes the jobs with the specified IDs from the specified dialer extension
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        /// <param name="ids">The IDs of the jobs which shall be deleted</param>
        public void DeleteJobs(string extensionId, string[] ids)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            // Jobs are removed one at a time; a null ids array throws before any job is removed.
            foreach (var id in ids)
            {
                jobStore.RemoveJob(id);
            }
        }

        /// <summary>
        /// Returns the jobs of the specified dialer extension by using the specified delegate to filter
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        /// <param name="criteria">The delegate which shall be used to filter the jobs</param>
        public IEnumerable<Job.Job> GetJobs(string extensionId, Func<Job.Job, bool> criteria = null)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            // A null criteria is passed through unchanged to the job store.
            return jobStore.GetJobs(criteria);
        }

        /// <summary>
        /// Returns a page of the jobs of the specified dialer extension
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        /// <param name="pageIndex">Specifies the page index</param>
        /// <param name="itemsPerPage">Specifies the number of items per page</param>
        /// <param name="searchCriteria">Specifies the search criteria which should be taken account to search different job properties</param>
        /// <param name="orderby">Specifies the order by column name</param>
        /// <param name="ascending">Set this parameter to true to return jobs in ascending order, false for descending order</param>
        /// <returns>Returns the paged list of jobs from the specified dialer extension</returns>
        public IEnumerable<Job.Job> GetJobsPaged(string extensionId, int pageIndex, int itemsPerPage, string searchCriteria,  string orderby, bool ascending)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            return jobStore.GetJobs(pageIndex, itemsPerPage, searchCriteria, orderby, ascending);
        }

        /// <summary>
        /// Returns the job with the specified ID in the specified dialer extension
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        /// <param name="id">The ID of the job which is tried to be found</param>
        public Job.Job GetJob(string extensionId, string id)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            return jobStore.GetJob(id);
        }

        /// <summary>
        /// Serializes the specified dialer extensions' job to the specified format, then returns the file path of the serialized file
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        /// <param name="format">Specifies the format in which the jobs should be serialized</param>
        /// <param name="columns">The columns among the jobs' properties that you wish to serialize</param>
        public string ExportRequest(string extensionId, SerializationFormat format, IEnumerable<string> columns)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            return jobStore.SerializeToFile(format, columns);
        }

        /// <summary>
        /// Imports jobs from file by deserializing them and adding the deserialized jobs to the specified dialer extension
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        /// <param name="filePath">The path of the import file</param>
        /// <param name="clearExisting">Specifies if the dialer extension's jobs should be cleared before importing the new ones</param>
        public void ImportRequest(string extensionId, string filePath, bool clearExisting)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            // Existing jobs are cleared before the file is read, so if deserializing fails the old
            // jobs are already gone.
            if (clearExisting)
            {
                jobStore.ClearJobs();
            }

            jobStore.DeserializeFromFile(filePath);
        }

        /// <summary>
        /// Returns if the specified dialer extension has idle jobs or not
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        public bool HasIdleJobs(string extensionId)
        {
            var jobStore = JobStore.GetInstance(extensionId);

            return jobStore.HasIdleJobs();
        }

        /// <summary>
        /// Checks if the specified GartaTor is valid or not
        /// </summary>
        /// <param name="gartator">The GartaTor</param>
        public bool IsGartatorValid(string gartator)
        {
            // The engine gets a context with null arguments because it is used here only to check
            // syntax, not to run anything.
            var engine = new GartaTorEngine(new CommandContext(null, null));
            var result = engine.IsValidSyntax(gartator, true);

            // Only result code 200 counts as valid; every other code means the syntax is invalid.
            return result.Code == (int)ResponseCodes.Ok;
        }

        /// <summary>
        /// Returns the jobs' information of the specified dialer extension
        /// </summary>
        /// <param name="extensionId">The ID of the dialer extension</param>
        public string GetJobsInformation(string extensionId)
        {
            // The job store is read twice, once for idle jobs and once for all jobs, so a job that
            // changes state in between can skew the counts.
            var jobStore = JobStore.GetInstance(extensionId);

            var idleJobs = jobStore.GetJobs(job => job.JobState == JobState.Idle).Count();
            var allJobs = jobStore.GetJobs(null).Count();

            // Every job that is not idle is counted as completed, so 10 jobs with 3 idle give "3
            // Idle, 7 Completed"; with no jobs at all, null is returned.
            if (allJobs != 0)
            {
                return string.Format("{0} Idle, {1} Completed", idleJobs, allJobs - idleJobs);
            }

            return null;
        }

        #endregion

    }
}
