/*
 * Abstract, serializable record of one SMS exchange: the endpoints, the text in MessageData,
 * timestamps, the processing state, history notes and the ids of related messages. Subclasses
 * supply the type label that ToString prints. GetDeliveryReports turns the current state into one
 * receipt-style EnvelopeDeliveryReport per reference id, so ReferenceIds and CurrentState must be
 * set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Ozeki.VoIP;

namespace VeltaBex.Message.SMS
{
    /// <summary>
    /// Lets DataContract serialization recognize the two concrete subclasses wherever a member is
    /// typed as Envelope.
    /// </summary>
    [KnownType(typeof (EnvelopeDeliveryReport))]
    [KnownType(typeof (EnvelopeSMSText))]
    [Serializable]
    [DataContract]
    public abstract class Envelope
    {
        [DataMember]
        public string MessageId { get; set; }

        [DataMember]
        public DateTime CreateTime { get; set; }

        [DataMember]
        public DateTime SentTime { get; set; }

        [DataMember]
        public DateTime ReceivedTime { get; set; }

        [DataMember]
        public string Originator { get; set; }

        [DataMember]
        public string Recipient { get; set; }

        [DataMember]
        public List<string> History { get; set; }

        [DataMember]
        public byte DeliveryHandling { get; set; }

        [DataMember]
        public byte NumOfTransmAttempt { get; set; }

        [DataMember]
        public List<string> ReferenceIds { get; set; }

        [DataMember]
        public string MessageData { get; set; }

        [DataMember]
        public List<DeliveryStatus> ReceivedStatuses { get; set; }

        [DataMember]
        public string CallbackId { get; set; }

        [DataMember]
        public States CurrentState { get; set; }

        [DataMember]
        public string ExtensionTag { get; set; }

        [DataMember]
        public string ExtensionCreatedby { get; set; }

        /// <summary>
        /// Every list starts empty and every string starts empty, except MessageData and
        /// CallbackId, which stay null. All three timestamps take the current local time, and
        /// MessageId gets a new GUID string.
        /// </summary>
        public Envelope()
        {
            MessageId = Guid.NewGuid().ToString();
            ReferenceIds = new List<string>();
            History = new List<string>();
            CurrentState = States.Iddle;
            Originator = "";
            Recipient = "";
            ExtensionTag = "";
            SentTime = DateTime.Now;
            ReceivedTime = DateTime.Now;
            CreateTime = DateTime.Now;
            CurrentState = States.Iddle;
            ReceivedStatuses = new List<DeliveryStatus>();
            ExtensionCreatedby = "";
            DeliveryHandling = 0;
        }

        /// <summary>
        /// Creates an envelope with the given message id
        /// </summary>
        public Envelope(string pbxMessageId)
            : this()
        {
            // Replaces the GUID that the chained constructor assigned.
            MessageId = pbxMessageId;
        }

        /// <summary>
        /// Copy constructor, (Clone) (!)shallow
        /// </summary>
        public Envelope(Envelope source)
            : this()
        {
            // Copies only History, ExtensionCreatedby and ExtensionTag. History is the same list
            // object, so AddHistory on either envelope shows in both; MessageId, ReferenceIds and
            // every other member get fresh defaults.
            History = source.History;
            ExtensionCreatedby = source.ExtensionCreatedby;
            ExtensionTag = source.ExtensionTag;
        }

        public string GetCallbackReferenceId()
        {
            var sb = new StringBuilder();
            foreach (var refId in ReferenceIds)
            {
                sb.Append(refId);
                sb.Append(", ");
            }
            // Example: ids ["a", "b"] give "a, b", and no ids give "". The trim also removes
            // trailing commas or spaces that belong to the last id itself.
            return sb.ToString().TrimEnd(',', ' ');
        }

        public void AddHistory(string historyentry)
        {
            History.Add(historyentry);
        }

        public string GetLastHistoryEntry()
        {
            if (History.Count > 0)
            {
                return History[History.Count - 1];
            }
            // Returns an empty string, not null, when there is no history.
            return "";
        }

        protected virtual string GetAsString()
        {
            return string.Format("'{0}' id: {1} Originator: {2}, Recipient: {3}, data: {4}",
                    GetTypeString(), MessageId, Originator, Recipient, MessageData);
        }

        public string GetShortString()
        {
            return string.Format("{0}, {1}", Originator, MessageData);
        }

        public List<EnvelopeDeliveryReport> GetDeliveryReports(string error = "")
        {
            var reports = new List<EnvelopeDeliveryReport>();

            // Builds one report per reference id, so with no reference ids the list is empty.
            foreach (var refId in ReferenceIds)
            {
                var report = new EnvelopeDeliveryReport();
                string stat;
                string buffer;
                // Ten digits, two each for year, month, day, hour and minute; the submit date uses
                // the same format applied to CreateTime.
                string deliverydate = DateTime.Now.ToString("yyMMddHHmm");
                // The driver-waiting and sent states report DELIVRD, or ACCEPTED when an error
                // text is given. UnsuccessfullSend reports UNDELIV, and Iddle, SendingProgress,
                // the rejection state and the delivery outcome states all fall to REJECTD.
                switch (CurrentState)
                {
                    case States.WaitingforDriver:
                    case States.SentWaitForDelivery:
                    case States.SentSuccessfully:
                        if (string.IsNullOrWhiteSpace(error))
                        {
                            stat = "DELIVRD";
                        }
                        else
                        {
                            stat = "ACCEPTED";
                        }
                        break;
                    case States.UnsuccessfullSend:
                        stat = "UNDELIV";
                        break;
                    default:
                        stat = "REJECTD";
                        break;
                }
                //Message ID, Sub time, Done Time, Message status, Network Error Code, Text
                buffer = "id:" + refId + " sub:000" +
                         " dlvrd:001 submit date:" + CreateTime.ToString("yyMMddHHmm") +
                         " done date:" + deliverydate + " stat:" + stat + " err:000 text:" + String.Format("{0} {1}",refId,error);

                // Each report is a new envelope with its own GUID MessageId; only the text,
                // Originator and Recipient come from this envelope.
                report.MessageData = buffer;
                report.Originator = Originator;
                report.Recipient = Recipient;
                reports.Add(report);
            }
            return reports;
        }

        /// <summary>
        /// Serialized by member name through EnumMember, so renaming a member changes stored and
        /// exchanged data.
        /// </summary>
        [DataContract]
        public enum States
        {
            [EnumMember]
            Iddle,
            [EnumMember]
            WaitingforDriver,
            [EnumMember]
            SendingProgress,
            [EnumMember]
            SentWaitForDelivery,
            [EnumMember]
            SentSuccessfully,
            [EnumMember]
            ServiceProviderRejectedSending,
            [EnumMember]
            UnsuccessfullSend,
            // Outcomes of the delivery reports.
            [EnumMember]
            Delivered,
            [EnumMember]
            Undelivered,
            [EnumMember]
            TimedOut
        };

        public abstract string GetTypeString();

        /// <summary>
        /// Goes through the virtual GetAsString, so a subclass can change the text without
        /// overriding ToString.
        /// </summary>
        public override string ToString()
        {
            return GetAsString();
        }
    }
}
