/*
 * Contract for database tasks: start, stop, connection name and connected state.
 */
using System.Data.Common;

namespace OzDatabasePlugin.Tasks
{
    interface ITask
    {
        bool Connected { get; }

        string ConnectionName { get; }

        void Start();

        void Stop();
    }
}
