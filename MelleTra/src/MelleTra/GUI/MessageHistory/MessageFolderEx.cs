using VeltaBex.Message;

namespace MelleTra.GUI.MessageHistory
{
    /// <summary>
    /// The delivery state a message gets when it is moved into a folder.
    /// </summary>
    static class MessageFolderEx
    {
        public static DeliveryStatus FromFolder(this MessageFolder folder)
        {
            switch (folder)
            {
                case MessageFolder.Inbox: return DeliveryStatus.Incoming;
                case MessageFolder.Outbox: return DeliveryStatus.Queued;
                case MessageFolder.Sent: return DeliveryStatus.Sent;
                case MessageFolder.NotSent: return DeliveryStatus.NotSent;
                default: return DeliveryStatus.All;
            }
        }
    }
}
