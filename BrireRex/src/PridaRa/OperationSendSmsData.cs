/*
 * A data contract carrying one SMS send request: the sending driver, SMS type, originator,
 * recipient and message body.
 */
using System.Runtime.Serialization;

namespace PridaRa
{
    [DataContract]
    public class OperationSendSmsData
    {
        [DataMember]
        public string SenderDriverId;
        [DataMember]
        public string SmsType;
        [DataMember]
        public string Originator;
        [DataMember]
        public string Recipient;
        [DataMember]
        public string MessageData;

        /// <summary>
        /// Arguments map in order to the fields with no validation, so null or empty values are
        /// stored as given.
        /// </summary>
        public OperationSendSmsData(string driverId, string smstype, string originator, string recipient, string messagedata)
        {
            SenderDriverId = driverId;
            SmsType = smstype;
            Originator = originator;
            Recipient = recipient;
            MessageData = messagedata;
        }
    }
}
