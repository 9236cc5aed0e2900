using System.Collections.Generic;
using System.Linq;
using VeltaBex.Config.RingGroup;
using GarmeNia.Settings;
using log4net;
using System.ComponentModel.Composition;

namespace ZenvoNo.Config
{
    /// <summary>
    /// Ringing group config store
    /// </summary>
    [Export(typeof(IRingGroupConfigStore))]
    class RingingGroupConfigStore : BaseCollectionConfigStore<RingingGroupConfig>, IRingGroupConfigStore
    {
        protected override string ConfigName { get { return "RingingGroupSettings"; } }
        protected override string GetId(RingingGroupConfig config)
        {
            return config.ID;
        }

        protected override string LoggerName
        {
            // This logger name uses a different namespace prefix from this class.
            get { return "OzRingingGroupPlugin.Config.RingingGroupConfigStore"; }
        }

        /// <summary>
        /// Loaded groups are deduplicated too, so duplicates already stored are dropped after load.
        /// </summary>
        protected override void OnLoaded()
        {
            foreach (RingingGroupConfig c in GetAll())
            {
                PreventSameMember(c);
            }
        }

        /// <summary>
        /// Prevents the same extension to be added to a ring group twice
        /// </summary>
        /// <param name="ringingGroupConfig">The ringing group configuration.</param>
        private void PreventSameMember(RingingGroupConfig ringingGroupConfig)
        {
            if (ringingGroupConfig.Members != null)
            {
                // Turning the list into a HashSet drops repeated extensions; list order is not
                // guaranteed to be kept. A null member list is left as is.
                ringingGroupConfig.Members = new HashSet<string>(ringingGroupConfig.Members).ToList();
            }
        }

        /// <summary>
        /// Adds the specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public override bool Add(RingingGroupConfig config)
        {
            // Deduplicates before storing. Modify does not pass through here, so a modified group
            // can still hold duplicates until the next load.
            PreventSameMember(config);
            return base.Add(config);
        }
    }
}
