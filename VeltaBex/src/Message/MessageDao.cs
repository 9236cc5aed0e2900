using System.Collections.Generic;
using System.Linq;
using GarmeNia.DAO;
using VeltaBex.MessageQueue;

namespace VeltaBex.Message
{
    /// <summary>
    /// The message history. Messages are found by their MessageId; a source filter matches the
    /// owner or the destination, and a null source matches every message.
    /// </summary>
    public class MessageDao : Dao<MongoDBMessage>
    {
        private const int entryLimit = 1000;

        /// <summary>
        /// Keeps the newest entryLimit messages by date and deletes the rest.
        /// </summary>
        public void TrimTables()
        {
            InvokeOnDb(() =>
            {
                foreach (var m in GetAll().OrderByDescending(m => m.Date).Skip(entryLimit).ToList())
                    Delete(m);
            });
        }

        public MongoDBMessage GetMessageById(string messageId)
        {
            return GetAll().Where(m => m.MessageId == messageId).ToList().FirstOrDefault();
        }

        public int GetAllMessageCount(string source)
        {
            return BySource(source).Count();
        }

        public int GetMessageCount(string source, DeliveryStatus[] statuses)
        {
            return BySource(source).Count(m => statuses.Contains(m.MessageStatus));
        }

        public void DeleteMessages(string[] ids)
        {
            foreach (var m in GetAll().ToList().Where(m => ids.Contains(m.MessageId)))
                Delete(m);
        }

        public void DeleteAllMessages()
        {
            foreach (var m in GetAll().ToList())
                Delete(m);
        }

        public void DeleteFolder(DeliveryStatus[] statuses, string source)
        {
            foreach (var m in BySource(source).Where(m => statuses.Contains(m.MessageStatus)).ToList())
                Delete(m);
        }

        /// <summary>
        /// Sets the status of the given messages and returns the owners of those whose status
        /// changed, once each.
        /// </summary>
        public List<string> SetMessageStates(string[] ids, DeliveryStatus status)
        {
            var owners = new List<string>();
            foreach (var m in GetAll().ToList().Where(m => ids.Contains(m.MessageId) && m.MessageStatus != status))
            {
                m.SetDeliveryStatus(status);
                Save(m);
                if (!owners.Contains(m.Owner))
                    owners.Add(m.Owner);
            }
            return owners;
        }

        /// <summary>
        /// Messages left in Sending by an unclean stop go back to Queued.
        /// </summary>
        public void ResetSendingMessageStates()
        {
            foreach (var m in GetAll().ToList().Where(m => m.MessageStatus == DeliveryStatus.Sending))
            {
                m.SetDeliveryStatus(DeliveryStatus.Queued);
                Save(m);
            }
        }

        /// <summary>
        /// At most count queued messages of the source's extension, oldest first.
        /// </summary>
        public List<MongoDBMessage> GetQueuedMessagesFromSource(IMessageSource source, int count)
        {
            return GetAll().ToList().Where(m => m.Owner == source.ExtensionID && m.MessageStatus == DeliveryStatus.Queued)
                .OrderBy(m => m.Date).Take(count).ToList();
        }

        private IEnumerable<MongoDBMessage> BySource(string source)
        {
            var all = GetAll().ToList();
            return source == null ? all : all.Where(m => m.Owner == source || m.Destination == source);
        }
    }
}
