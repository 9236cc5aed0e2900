using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia.DAO;
using VeltaBex.Message.SMS;

namespace BrireRex.Drivers.Common
{
    /// <summary>
    /// A sent envelope waiting for its delivery reports: one SMSC reference id per submitted part,
    /// one received status per report.
    /// </summary>
    public class DeliveryReportRegistryItem : MongoDBEntity
    {
        public DeliveryReportRegistryItem()
        {
            ReferenceIds = new List<string>();
            ReceivedStatuses = new List<DeliveryStatus>();
            Created = DateTime.Now;
        }

        public DeliveryReportRegistryItem(Envelope envelope, int totalPartCount) : this()
        {
            MessageId = envelope.MessageId;
            Owner = envelope.ExtensionCreatedby;
            TotalPartCount = totalPartCount;
        }

        public string MessageId { get; set; }
        public string Owner { get; set; }
        public int TotalPartCount { get; set; }
        public DateTime Created { get; set; }
        public List<string> ReferenceIds { get; set; }
        public List<DeliveryStatus> ReceivedStatuses { get; set; }

        /// <summary>
        /// Reference ids are kept as lowercase text, the form delivery reports are matched in.
        /// </summary>
        public void AddReferenceId(string referenceId)
        {
            if (referenceId != null && !ReferenceIds.Contains(referenceId.ToLower()))
                ReferenceIds.Add(referenceId.ToLower());
        }

        public int GetPartnum()
        {
            return ReferenceIds.Count;
        }

        public bool SubmitIsCompleted()
        {
            return ReferenceIds.Count >= TotalPartCount;
        }

        public void AddReceivedDeliveryStatus(DeliveryStatus status)
        {
            ReceivedStatuses.Add(status);
        }

        /// <summary>
        /// True once every part has a report; delivered is true only if every report says delivered.
        /// </summary>
        public bool EnvelopeIsDelivered(out bool delivered)
        {
            delivered = ReceivedStatuses.Count > 0 && ReceivedStatuses.All(s => s == DeliveryStatus.Successfull);
            return ReceivedStatuses.Count >= TotalPartCount;
        }
    }

    /// <summary>
    /// Keeps the registry items in the database; items older than a week are purged.
    /// </summary>
    class DeliveryReportRegistryDao : Dao<DeliveryReportRegistryItem>
    {
        private static readonly object sync = new object();

        public DeliveryReportRegistryItem GetRegistryItem(string messageId)
        {
            return GetAll().ToList().FirstOrDefault(i => i.MessageId == messageId);
        }

        /// <summary>
        /// Each part works on its own copy of the item: the reference ids that other parts stored
        /// meanwhile are added to the copy before it is saved.
        /// </summary>
        public void SetRegistryItem(DeliveryReportRegistryItem item)
        {
            lock (sync)
            {
                var stored = item.id == null ? null : GetAll().ToList().FirstOrDefault(i => i.id == item.id);
                if (stored != null)
                    stored.ReferenceIds.ForEach(item.AddReferenceId);
                Save(item);
            }
        }

        public DeliveryReportRegistryItem PopRegistryItem(string messageId)
        {
            return Pop(GetRegistryItem(messageId));
        }

        /// <summary>
        /// Reference ids are stored in lowercase, so the callback id is matched in lowercase too.
        /// </summary>
        public DeliveryReportRegistryItem GetRegistryItemFromCallbackId(string callbackId)
        {
            var key = callbackId == null ? null : callbackId.ToLower();
            return GetAll().ToList().FirstOrDefault(i => i.ReferenceIds.Contains(key));
        }

        /// <summary>
        /// Takes the reported part's reference id off the item; the item stays for the reports of
        /// the other parts, and the caller saves or deletes it.
        /// </summary>
        public DeliveryReportRegistryItem PopRegisterItemByCallbackId(string callbackId)
        {
            var item = GetRegistryItemFromCallbackId(callbackId);
            if (item != null)
                item.ReferenceIds.Remove(callbackId.ToLower());
            return item;
        }

        public void DeleteOutdatedRegistryItems()
        {
            var limit = DateTime.Now.AddDays(-7);
            foreach (var item in GetAll().ToList().Where(i => i.Created < limit))
                Delete(item);
        }

        private DeliveryReportRegistryItem Pop(DeliveryReportRegistryItem item)
        {
            if (item != null)
                Delete(item);
            return item;
        }
    }
}
