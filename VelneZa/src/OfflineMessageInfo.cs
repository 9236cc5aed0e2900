/*
 * Holds an offline message left by a customer, and all eight of its properties are marked for
 * data-contract serialization.
 */
using System.Runtime.Serialization;

namespace VelneZa
{
    [DataContract]
    internal class OfflineMessageInfo
    {
        public OfflineMessageInfo(string webphoneId, string customerName, string senderEmail, string messageSubject, string messageText)
        {
            WebphoneId = webphoneId;
            CustomerName = customerName;
            CustomerEmailAddress = senderEmail;
            MessageSubject = messageSubject;
            MessageText = messageText;
            // The IP address and the referrer start as placeholders, "unknown" and empty, and can
            // be replaced through the public setters.
            CustomerIP = "unknown";
            RefererUrl = "";
            // Only the local time of day is stored, in the current culture's short time format and
            // with no date, so messages from different days can carry the same value.
            CreatedTime = System.DateTime.Now.ToShortTimeString();
        }

        [DataMember]
        public string RefererUrl { get; set; }
        [DataMember]
        public string WebphoneId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CustomerEmailAddress { get; set; }
        [DataMember]
        public string MessageSubject { get; set; }
        [DataMember]
        public string MessageText { get; set; }
        [DataMember]
        public string CustomerIP { get; set; }
        [DataMember]
        public string CreatedTime { get; set; }
    }
}
