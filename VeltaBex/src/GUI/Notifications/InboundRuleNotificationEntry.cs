using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.GUI.Extension;
using EltaTor.Templates.Notifications;

namespace VeltaBex.GUI.Notifications
{
    /// <summary>
    /// Notice for outside lines that lack an inbound rule; rendered by the "InboundRule" template.
    /// </summary>
    [DataContract]
    public class InboundRuleNotificationEntry : NotificationEntry
    {
        [DataMember]
        public List<ExtensionInfo> Extensions { get; set; }

        [DataMember]
        public bool Calls { get; set; }

        public InboundRuleNotificationEntry()
        {
            TemplateName = "InboundRule";
            Level = NotificationLevel.Information;
            // Starts empty, never null, so the template can iterate it directly.
            Extensions = new List<ExtensionInfo>();
        }
    }
}
