/*
 * Event data reporting a status text for one extension ID.
 */
using System;

namespace VeltaBex.NotificationManager
{
    public class StateChangedEventArgs : EventArgs
    {
        public String Status { get; private set; }

        public String ExtensionId { get; private set; }

        public StateChangedEventArgs(String status, String extensionId)
        {
            Status = status;
            ExtensionId = extensionId;
        }
    }
}
