using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarmeNia.DAO;
using VeltaBex.Message.Email;

namespace VeltaBex.Message
{
    /// <summary>
    /// A message as kept in the message history/queue database: its fields, delivery status and the
    /// list of status changes.
    /// </summary>
    [DataContract]
    public class MongoDBMessage : MongoDBEntity
    {
        public MongoDBMessage()
        {
            Attachments = new List<string>();
            MessageHistory = new List<string>();
        }

        public MongoDBMessage(string owner, string messageId, string from, string to, string messageText, int hopCount, DeliveryStatus messageStatus)
            : this()
        {
            Owner = owner;
            MessageId = messageId;
            From = from;
            To = to;
            MessageText = messageText;
            HopCount = hopCount;
            MessageStatus = messageStatus;
            Date = DateTime.Now;
        }

        [DataMember] public string MessageId { get; set; }
        [DataMember] public string MessageType { get; set; }
        [DataMember] public string Owner { get; set; }
        [DataMember] public string From { get; set; }
        [DataMember] public string To { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public string MessageText { get; set; }
        [DataMember] public int HopCount { get; set; }
        [DataMember] public DateTime Date { get; set; }
        [DataMember] public DeliveryStatus MessageStatus { get; set; }
        [DataMember] public string CallbackId { get; set; }
        [DataMember] public string Destination { get; set; }
        [DataMember] public List<string> Attachments { get; set; }
        [DataMember] public List<string> MessageHistory { get; set; }

        public static MongoDBMessage FromMessage(Ozeki.VoIP.Message message)
        {
            var result = new MongoDBMessage(message.Source == null ? null : message.Source.ExtensionID, message.ID,
                message.Sender, message.Recipient, message.Content, message.HopCount, DeliveryStatus.Idle)
                { MessageType = message.MessageType };
            var email = message as EmailMessage;
            if (email != null)
                result.Subject = email.Subject;
            return result;
        }

        public void DecreaseHopCount()
        {
            HopCount--;
        }

        public void SetDate(DateTime date)
        {
            Date = date;
        }

        public void SetDestination(string destination)
        {
            Destination = destination;
        }

        public void SetCallbackId(string callbackId)
        {
            CallbackId = callbackId;
        }

        /// <summary>
        /// Sets the status and records the change with its time in the history.
        /// </summary>
        public void SetDeliveryStatus(DeliveryStatus status)
        {
            MessageStatus = status;
            MessageHistory.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, status));
        }

        public List<string> GetMessageHistory()
        {
            return MessageHistory;
        }
    }
}
