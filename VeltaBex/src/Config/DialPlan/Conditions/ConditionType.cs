/*
 * Defines string constants that name condition kinds. They are plain compile-time values, not
 * serialized data members, so the DataContract carries no data.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Config.DialPlan.Conditions
{
    [DataContract]
    public class ConditionType
    {
        public const string CallerID = "CallerID";
        public const string CallerDisplay = "CallerDisplay";
        public const string DialedNum = "DialedNum";
        /// <summary>
        /// Time holds "TimeProfile" and PrevCalledExtension holds "Called", not their field names,
        /// so any stored text must use these values.
        /// </summary>
        public const string Time = "TimeProfile";
        public const string PrevCalledExtension = "Called";
        public const string CallState = "CallState";
        public const string Source = "Source";
        public const string Sender = "Sender";
        public const string Recipient = "Recipient";
        public const string MessageKeyword = "MessageKeyword";
        public const string MessageType = "MessageType";


        public ConditionType()
        { }
    }
}
