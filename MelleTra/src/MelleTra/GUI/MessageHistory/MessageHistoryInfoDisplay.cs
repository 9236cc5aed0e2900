/*
 * Turns one stored message into a grid row that can be serialized as a data contract. Every
 * property except ID is a DataMember, the delivery status stays an enum, and the date becomes a
 * fixed-format string. The mapping constructor fills the row from a MongoDBMessage, while the
 * parameterless one leaves every property at its default.
 */
using VeltaBex;
using EltaTor.Templates.Grid;
using System;
using System.Runtime.Serialization;

namespace MelleTra.GUI.MessageHistory
{
    [DataContract]
    public class MessageHistoryInfoDisplay: IGridControlItem
    {
        /// <summary>
        /// This is the row's identity for the grid, copied from the message ID. It has a private
        /// setter and no DataMember, so it is not part of the data contract.
        /// </summary>
        public String ID
        {
            get;
            private set;
        }
        [DataMember]
        public String MessageContent
        {
            get;
            set;
        }
        [DataMember]
        public String MessageType
        {
            get;
            set;
        }
        [DataMember]
        public String MessageID
        {
            get;
            set;
        }
        [DataMember]
        public VeltaBex.Message.DeliveryStatus MessageStatus
        {
            get;
            set;
        }
        [DataMember]
        public String CallbackID
        {
            get;
            set;
        }
        [DataMember]
        public String Source
        {
            get;
            set;
        }
        [DataMember]
        public String Recipient
        {
            get;
            set;
        }
        [DataMember]
        public String Sender
        {
            get;
            set;
        }
        [DataMember]
        public String Details
        {
            get;
            set;
        }
        [DataMember]
        public String CreationTime
        {
            get;
            set;
        }
        [DataMember]
        public String Subject
        {
            get;
            set;
        }
        public MessageHistoryInfoDisplay(VeltaBex.Message.MongoDBMessage entry)
        {
            this.ID = entry.MessageId;

            this.MessageID = entry.MessageId;
            this.MessageType = entry.MessageType;
            this.MessageContent = entry.MessageText;
            this.MessageStatus = entry.MessageStatus;
            this.CallbackID = entry.CallbackId;
            // Owner, From and To map to Source, Sender and Recipient.
            this.Source = entry.Owner;
            this.Sender = entry.From;
            // The 24-hour, zero-padded format makes the strings sort in time order as plain text.
            // The entry's Date is used as stored, with no time-zone conversion.
            this.CreationTime = entry.Date.ToString("yyyy-MM-dd HH:mm:ss");
            this.Recipient = entry.To;
            // A null subject becomes an empty string. No other field is normalized this way, and
            // Details is never set here.
            this.Subject = string.IsNullOrEmpty(entry.Subject) ? "" : entry.Subject;
        }
        public MessageHistoryInfoDisplay()
        {

        }
    }
}
