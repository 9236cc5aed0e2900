using System;
using System.Threading.Tasks;

namespace GarmeNia.Util.Concurrent
{
    /// <summary>
    /// Runs an action on the thread pool.
    /// </summary>
    public static class TaskEx
    {
        public static Task Start(Action action)
        {
            return Task.Factory.StartNew(action);
        }
    }
}
