using System;
using System.Collections.Generic;
using GarmeNia.Settings.Attributes;
using System.Xml.Serialization;

namespace VeltaBex.Config.SIP
{
    /// <summary>
    /// Represents a configuration item of SIP mapping.
    /// </summary>
    [ConfigClass]
    [Serializable]
    public class SIPMappingItem
    {
        /// <summary>
        /// The destination part of the SIP message.
        /// </summary>
        public SIPHeaderPart Header { get; set; }

        /// <summary>
        /// The source value that has an effect on the destination value.
        /// </summary>
        public SIPMappingProperty Property { get; set; }

        /// <summary>
        /// The custom value that the destionation will be set up to if the
        /// chosen SIP mapping property is <see cref="SIPMappingProperty.CustomValue"/>.
        /// </summary>
        public string CustomValue { get; set; }

        /// <summary>
        /// The display name of the destination value in the configurator GUI.
        /// </summary>
        public string HeaderDisplayName { get; set; }
        /// <summary>
        /// The value of the destination value in the configurator GUI.
        /// </summary>
        public string HeaderDisplayValue { get; set; }
        /// <summary>
        /// The display name of the source property in the configurator GUI.
        /// </summary>
        public string PropertyDisplayName { get; set; }
        /// <summary>
        /// The value of the source property shown in the configurator GUI.
        /// </summary>
        public string PropertyDisplayValue { get; set; }

        /// <summary>
        /// Default xonstructor.
        /// </summary>
        public SIPMappingItem() { }
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="header">The destination part of the SIP message.</param>
        /// <param name="property">The source value that has an effect on the destination value.</param>
        /// <param name="customValue">The custom value that the destionation will be set up to if the
        /// chosen SIP mapping property is <see cref="SIPMappingProperty.CustomValue"/>.</param>
        public SIPMappingItem(SIPHeaderPart header, SIPMappingProperty property, string customValue = null)
        {
            this.Header = header;
            this.Property = property;
            this.CustomValue = customValue;
        }

        /// <summary>
        /// Converts the config mapping item to the VoIP SDK's mapping item class.
        /// </summary>
        internal Ozeki.VoIP.SIP.SIPHeaderMapping ToSIPHeaderMapping()
        {
            // Only call-related properties have an SDK equivalent. Line properties such as
            // AuthName or GatewayAddress convert to null and are left out.
            Ozeki.VoIP.SIP.CallProperty? callproperty = Property.ToCallProperty();
            // Returns null for unmappable properties, and callers must skip those. CustomValue is
            // copied for every item, but it only matters for the CustomValue property.
            return (callproperty == null) ? null : new Ozeki.VoIP.SIP.SIPHeaderMapping(Header.ToSIPMappingField(), callproperty.Value)
            {
                CustomValue = this.CustomValue
            };
        }
    }

    /// <summary>
    /// Provides extensions for the <see cref="SIPMappingProperty"/> enum.
    /// </summary>
    public static class SIPMappingPropertyEx
    {
        /// <summary>
        /// Converts the <see cref="SIPMappingProperty"/> value to the types used in the VoIP SDK.
        /// </summary>
        /// <param name="property">The <see cref="SIPMappingProperty"/>value to convert.</param>
        /// <returns>A VoIP SDK call property value.</returns>
        public static Ozeki.VoIP.SIP.CallProperty? ToCallProperty(this SIPMappingProperty property)
        {
            // Returns null for any property without an SDK counterpart rather than picking a
            // fallback.
            switch (property)
            {
                case SIPMappingProperty.CalledDisplayName:
                    return Ozeki.VoIP.SIP.CallProperty.CalledDisplayName;
                case SIPMappingProperty.CalledHostPort:
                    return Ozeki.VoIP.SIP.CallProperty.CalledHostPort;
                case SIPMappingProperty.CalledNumber:
                    return Ozeki.VoIP.SIP.CallProperty.CalledNumber;
                case SIPMappingProperty.CallerDisplayName:
                    return Ozeki.VoIP.SIP.CallProperty.CallerDisplayName;
                case SIPMappingProperty.CallerHostPort:
                    return Ozeki.VoIP.SIP.CallProperty.CallerHostPort;
                case SIPMappingProperty.CallerID:
                    return Ozeki.VoIP.SIP.CallProperty.CallerID;
                case SIPMappingProperty.CustomValue:
                    return Ozeki.VoIP.SIP.CallProperty.CustomValue;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Represents a collection of SIP mapping config items.
    /// </summary>
    [ConfigClass]
    [Serializable]
    public class SIPMappingConfig
    {
        /// <summary>
        /// Gets or sets the mapping items of the mapping config.
        /// </summary>
        [XmlArray("Mappings"), XmlArrayItem("Mapping")]
        public List<SIPMappingItem> Mappings { get; set; }

        /// <summary>
        /// Initializes a new empty mapping config.
        /// </summary>
        public SIPMappingConfig()
        {
            // Never null after construction. A deserializer may still replace it, though.
            Mappings = new List<SIPMappingItem>();
        }

        /// <summary>
        /// Initializes a new config filled up with mapping items.
        /// </summary>
        /// <param name="items">The collection of the mapping items to add to the mapping config.</param>
        public SIPMappingConfig(IEnumerable<SIPMappingItem> items) : this() { Mappings.AddRange(items); }

        /// <summary>
        /// Converts the mapping config to the VoIP SDK's inbound call mapping class.
        /// </summary>
        /// <returns>An inbound call mapping instance of the VoIP SDK.</returns>
        public Ozeki.VoIP.SIP.InboundCallHeaderMapping ToInboundCallMapping()
        {
            // Items that do not convert are skipped silently. AddOrUpdateMapping means that when
            // two items target the same field, the later one wins, whereas OutboundSIPMapper uses
            // the first.
            Ozeki.VoIP.SIP.InboundCallHeaderMapping ibCallHeaderMapping = new Ozeki.VoIP.SIP.InboundCallHeaderMapping();
            foreach (SIPMappingItem mapping in Mappings)
            {
                Ozeki.VoIP.SIP.SIPHeaderMapping headerMapping = mapping.ToSIPHeaderMapping();
                if (headerMapping != null) { ibCallHeaderMapping.AddOrUpdateMapping(headerMapping); }
            }
            return ibCallHeaderMapping;
        }
    }
}
