/*
 * Defines the persisted settings of one dialer extension and a store that keeps a collection of
 * them. Each DialerConfig member marked DataMember is part of the data contract; the store,
 * exported through MEF as IDialerConfigStore, names its collection DialerSettings and keys each
 * entry by its ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using VeltaBex.Config;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace TalreRo.Config
{
    [ConfigClass]
    [DataContract]
    public class DialerConfig : EventArgs, IBaseExtensionConfig
    {
        /// <summary>
        /// A new config starts enabled with empty agent lists, so callers can append to
        /// SelectedAgents and CustomAgents without null checks; ID stays null and
        /// MaxSimultaneousCalls stays 0 until set.
        /// </summary>
        public DialerConfig()
        {
            Enabled = true;
            SelectedAgents = new List<string>();
            CustomAgents = new List<string>();
        }
        #region Implementation of IBaseEntityConfig

        [DataMember]
        public bool Enabled { get; set; }

        #endregion
        #region Implementation of IBaseConfig

        [DataMember]
        public string ID { get; set; }

        #endregion

        [DataMember]
        public int MaxSimultaneousCalls { get; set; }
        [DataMember]
        public List<string> SelectedAgents { get; set; }
        [DataMember]
        public string SelectedAudioFile { get; set; }
        [DataMember]
        public string GartatorScript { get; set; }

        [DataMember]
        public DialerBehaviour DialerBehaviour { get; set; }

        [DataMember]
        public List<string> CustomAgents { get; set; }
    }

    [Export(typeof (IDialerConfigStore))]
    class DialerConfigStore : BaseCollectionConfigStore<DialerConfig> , IDialerConfigStore
    {
        #region Overrides of BaseCollectionConfigStore<DialerConfig>

        protected override string LoggerName
        {
            get { return "TalreRo.Config.DialerConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "DialerSettings"; }
        }

        /// <summary>
        /// Entries are keyed by ID, which DialerCoreService also uses as the extension's ID.
        /// </summary>
        protected override string GetId(DialerConfig config)
        {
            return config.ID;
        }

        #endregion
    }
}
