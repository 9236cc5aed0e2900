using System;
using System.Threading.Tasks;

namespace GarmeNia.Util
{
    /// <summary>
    /// Runs work on the thread pool: after a delay, or waiting a limited time for its result.
    /// </summary>
    public static class ThreadUtil
    {
        /// <summary>Runs the action on the thread pool after the given delay in milliseconds.</summary>
        public static void Invoke(Action action, int delayMilliseconds)
        {
            Task.Delay(delayMilliseconds).ContinueWith(t => action());
        }

        /// <summary>
        /// Returns the function's result, or default(T) after calling onTimeout when it takes
        /// longer than timeoutSeconds.
        /// </summary>
        public static T WaitForResult<T>(Func<T> function, int timeoutSeconds, Action onTimeout)
        {
            var task = Task.Factory.StartNew(function);
            if (task.Wait(TimeSpan.FromSeconds(timeoutSeconds)))
                return task.Result;
            onTimeout();
            return default(T);
        }
    }
}
