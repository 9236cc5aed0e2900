using OzDatabasePlugin.Tasks;

namespace OzDatabasePlugin
{
    /// <summary>
    /// Holds tasks keyed by their ConnectionName.
    /// </summary>
    interface ITaskContainer
    {
        ITask TaskGet(string name);

        /// <summary>
        /// Tries add task to container.
        /// </summary>
        bool TryAdd(ITask task);

        /// <summary>
        /// On success, task returns the removed entry.
        /// </summary>
        bool TryRemove(string name, out ITask task);
    }
}
