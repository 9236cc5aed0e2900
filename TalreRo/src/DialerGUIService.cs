/*
 * Declares the dialer behaviours a configuration can pick, each marked as a data contract member
 * and given a display name and, for two of them, an extra HTML input, together with the WCF
 * contract the GUI uses to manage an extension's jobs. The contract inherits the generic extension
 * and entity-config services for DialerConfig and adds job listing, paging, deletion, import and
 * export, an idle check and script validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.ServiceModel;
using TalreRo.Config;
using TalreRo.Job;
using GarmeNia;
using VeltaBex.GUI.Abstract;
using EltaTor.ConfigGenerator.Attributes;

namespace TalreRo {
    /// <summary>
    /// DataContract with EnumMember on each value puts the value names into the wire format, so
    /// renaming a value changes what clients send and receive.
    /// </summary>
    [DataContract]
    public enum DialerBehaviour {
        /// <summary>
        /// The Html attribute ties this option to an extra text box bound to SelectedAgents.
        /// </summary>
        [Display(Name = "Tranfser to an available agent")]
        [EnumMember]
        [Html(AdditionalTextBoxFor = "SelectedAgents")]
        TransferToExtension,
        /// <summary>
        /// The Html attribute ties this option to a file upload bound to SelectedAudioFile.
        /// </summary>
        [Display(Name = "Play an audio file")]
        [EnumMember]
        [Html(AdditionalUploadFor = "SelectedAudioFile")]
        PlayAudio,
        [EnumMember]
        [Display(Name = "Use a custom GartaTor script")]
        CustomGartator,
        [EnumMember]
        CustomGartatorWithAgent
    }
}

namespace TalreRo.GUI {
    /// <summary>
    /// WCF service contract for managing an extension's jobs; every operation is scoped by
    /// extension id.
    /// </summary>
    [ServiceContract]
    internal interface IDialerGUIService : IExtensionGUIService<DialerConfig>, IEntityConfigDetailsGUIService<DialerConfig> {
        [OperationContract]
        void DeleteJobs(string extensionId, string[] ids);

        [OperationContract]
        IEnumerable<Job.Job> GetJobs(string extensionId, Func<Job.Job, bool> criteria = null);

        [OperationContract]
        IEnumerable<Job.Job> GetJobsPaged(string extensionId, int pageIndex, int itemsPerPage, string searchCriteria, string orderby, bool ascending);
        [OperationContract]
        Job.Job GetJob(string extensionId, string id);

        [OperationContract]
        string ExportRequest(string extensionId, SerializationFormat format, IEnumerable<string> columns);

        /// <summary>
        /// clearExisting decides whether current jobs are dropped before the file's jobs are added.
        /// </summary>
        [OperationContract]
        void ImportRequest(string extensionId, string filePath, bool clearExisting);

        [OperationContract]
        bool HasIdleJobs(string extensionId);

        [OperationContract]
        bool IsGartatorValid(string gartator);

        [OperationContract]
        string GetJobsInformation(string extensionId);
    }
}
