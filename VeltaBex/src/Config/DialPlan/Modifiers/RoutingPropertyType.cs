/*
 * String constants naming the properties a routing rule can refer to: caller ID and display,
 * dialed number, sender and recipient.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Config.DialPlan.Modifiers
{
    [DataContract()]
    public class RoutingPropertyType
    {
        public const string CallerID = "CallerID";
        public const string CallerDisplay = "CallerDisplay";
        public const string DialedNum = "DialedNum";
        public const string Sender = "Sender";
        public const string Recipient = "Recipient";
    }
}
