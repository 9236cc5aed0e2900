/*
 * View model pairing a SIP mapping config with the properties offered for editing. Each Add method
 * replaces the list: inbound gets six fixed properties, outbound gets every enum value.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using VeltaBex.Config.SIP;

namespace VeltaBex.GUI
{
    public class SIPMappingViewModel
    {
        public SIPMappingConfig MappingConfig { get; set; }

        public List<SIPMappingProperty> Properties { get; set; }

        public SIPMappingViewModel()
        {
            Properties = new List<SIPMappingProperty>();
        }

        public void AddInboundProperties()
        {
            Properties = new List<SIPMappingProperty>();

            Properties.AddRange(new SIPMappingProperty[] {SIPMappingProperty.CalledDisplayName,SIPMappingProperty.CalledHostPort, SIPMappingProperty.CalledNumber,
                SIPMappingProperty.CallerDisplayName, SIPMappingProperty.CallerHostPort, SIPMappingProperty.CallerID});
        }

        public void AddOutboundProperties()
        {
            Properties = new List<SIPMappingProperty>();

            // Adds the values in the enum's declared order.
            foreach (var property in Enum.GetValues(typeof(SIPMappingProperty)))
            {
                var p = (SIPMappingProperty)property;
                Properties.Add(p);
            }
        }
    }
}
