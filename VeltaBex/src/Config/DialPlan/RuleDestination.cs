/*
 * Holds one dial plan rule's target: which kind of destination it is, its id and its ring timeout,
 * serialized as a data contract. GetDisplayFormat turns these into the text shown for the rule.
 */
using GarmeNia.Settings.Attributes;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace VeltaBex.Config.DialPlan
{
    [Serializable]
    [DataContract]
    [ConfigClass(AllField = true)]
    public class RuleDestination : IDisplayableRuleMember
    {
        [DataMember]
        public DestinationType DestinationType { get; set; }

        [DataMember]
        public string DestinationId { get; set; }

        [DataMember]
        public int RingTimeout { get; set; }

        public RuleDestination()
        {
            // A rule built without arguments still gets the 90 second ring timeout.
            this.RingTimeout = RuleInfo.DefaultRingTime;
        }

        /// <summary>
        /// Callers that omit ringTimeout get the same default as the parameterless constructor. The
        /// destination may be null or empty.
        /// </summary>
        public RuleDestination(DestinationType destType, string destination, int ringTimeout=RuleInfo.DefaultRingTime)
        {
            this.DestinationType = destType;
            this.DestinationId = destination;
            this.RingTimeout = ringTimeout;
        }

        [OperationContract]
        public string GetDisplayFormat(bool missedCall = false)
        {
            // Extension, outside line and voice mail show their id; with no id they fall through
            // to the "unknown" text.
            switch (this.DestinationType)
            {
                case DestinationType.Extension:
                case DestinationType.OutsideLine:
                case DestinationType.VoiceMail:
                    if (!string.IsNullOrEmpty(DestinationId))
                        return DestinationId;
                    break;
                case DestinationType.Disconnect:
                    return "Disconnect call";
                // Dialed carries no id of its own, so the enum name itself is the text.
                case DestinationType.Dialed:
                    return this.DestinationType.ToString();
            }
            // Reached by id-based types with an empty id and by any type not listed, e.g. an
            // Extension with no id gives "Extension: unknown".
            return string.Format("{0}: unknown", DestinationType);
        }
    }
}
