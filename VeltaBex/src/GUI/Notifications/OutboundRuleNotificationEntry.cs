/*
 * Information-level notification entry carrying an outbound prefix, rendered with the OutboundRule
 * template set in its constructor.
 */
using System.Runtime.Serialization;
using EltaTor.Templates.Notifications;

namespace VeltaBex.GUI.Notifications
{
    [DataContract]
    public class OutboundRuleNotificationEntry : NotificationEntry
    {
        [DataMember]
        public string OutboundPrefix { get; set; }

        public OutboundRuleNotificationEntry()
        {
            Level = NotificationLevel.Information;
            TemplateName = "OutboundRule";
        }
    }
}
