using GarmeNia.Settings;

namespace VeltaBex.Config.CallQueues
{
    /// <summary>
    /// Store of the call queues.
    /// </summary>
    public interface ICallQueueConfigStore : IBaseCollectionConfigStore<CallQueueConfig>
    {
    }
}
