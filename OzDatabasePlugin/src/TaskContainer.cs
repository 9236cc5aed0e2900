/*
 * Keeps a thread-safe registry of tasks keyed by connection name, exported through MEF as
 * ITaskContainer. Adding a task whose connection name is already present fails and keeps the
 * existing task.
 */
using OzDatabasePlugin.Tasks;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace OzDatabasePlugin
{
    [Export(typeof (ITaskContainer))]
    class TaskContainer : ITaskContainer
    {
        private ConcurrentDictionary<string, ITask> tasks;

        public TaskContainer()
        {
            tasks = new ConcurrentDictionary<string, ITask>();
        }

        /// <summary>
        /// Returns null when no task has this name; a null name makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public ITask TaskGet(string name)
        {
            ITask result = null;
            tasks.TryGetValue(name, out result);
            return result;
        }

        public bool TryAdd(ITask task)
        {
            return tasks.TryAdd(task.ConnectionName, task);
        }

        public bool TryRemove(string name, out ITask removable)
        {
            return tasks.TryRemove(name, out removable);
        }
    }
}
