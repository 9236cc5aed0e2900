using System.Runtime.Serialization;

namespace VeltaBex.Message.SMS
{
    /// <summary>
    /// Delivery status of an sms message.
    /// 0-15 reserved SMSC status codes.
    /// 20-23 reserved SMS-C GsmSms status codes.
    /// 64-79 reserved phone internal status codes
    /// 80-127 reserved phone specific status codes
    /// </summary>
    [DataContract, System.Flags]
    public enum DeliveryStatus
    {
        /// <summary>
        /// A Flags enum with one bit per status. Values can be OR-ed together, so test them with
        /// HasFlag or a mask, not equality. For example, Buffered | Enrouted is 12.
        /// </summary>
        [EnumMember]
        Successfull = 1, //Successfful

        [EnumMember]
        Rejected = 2, //Permanent failure

        [EnumMember]
        Buffered = 4,

        [EnumMember]
        Enrouted = 8,

        [EnumMember]
        Expired = 16, //Permanent failure

        [EnumMember]
        Deleted = 32, //Permanent failure

        [EnumMember]
        Undeliverable = 64, //Temporary failure

        [EnumMember]
        Scheduled = 128, //Temporary failure

        [EnumMember]
        Unknown = 256,

        /// <summary>
        /// 512 is the highest bit. A new status needs the next power of two, 1024, to stay a
        /// separate flag.
        /// </summary>
        [EnumMember]
        Skipped = 512,

        /// <summary>
        /// SMPP "ACCEPTD": the SMSC accepted the message on behalf of the recipient.
        /// </summary>
        [EnumMember]
        SMS_ACCEPTED = 1024
    }


 
}
