/*
 * Holds the advanced-search form for message history. Type and status are rendered as combo boxes
 * and the folder as a hidden field.
 */
using VeltaBex;
using Message = VeltaBex.Message;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MelleTra.GUI.MessageHistory
{
    class MessageHistoryAdvancedSearchModel
    {
        [Display(Name = "Type")]
        [DataType("ComboBox")]
        public List<string> MessageType { get; set; }

        [DataType("ComboBox")]
        [Display(Name = "Status")]
        public List<string> MessageStatus { get; set; }

        public string Source { get; set; }

        public string Recipient { get; set; }

        public string Sender { get; set; }

        [DataType("Hidden")]
        public string Folder { get; set; }

        public MessageHistoryAdvancedSearchModel()
        {
            MessageStatus = new List<string>();
            // The type options are a fixed list starting with All.
            MessageType = new List<string>() { "All", "Email", "SMS", "Message" };
            // There is one status option per DeliveryStatus name, in declaration order, so a value
            // added to that enum shows up here too.
            foreach (Message.DeliveryStatus status in Enum.GetValues(typeof(Message.DeliveryStatus)))
            {
                MessageStatus.Add(status.ToString());
            }
        }
    }
}
