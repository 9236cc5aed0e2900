/*
 * Stores call queue configs under the settings name "CallQueueSettings", keyed by each config's
 * ID, with persistence and change events from the base collection store.
 */
using VeltaBex;
using VeltaBex.Config.CallQueues;
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace OzCallQueuePlugin.Config
{
    [Export(typeof(ICallQueueConfigStore))]
    internal class CallQueueConfigStore : BaseCollectionConfigStore<CallQueueConfig>, ICallQueueConfigStore
    {
        protected override string LoggerName { get { return "OzCallQueuePlugin.Config.CallQueueConfigStore"; } }

        protected override string ConfigName { get { return "CallQueueSettings"; } }

        protected override string GetId(CallQueueConfig config)
        {
            return config.ID;
        }
    }
}
