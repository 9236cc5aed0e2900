/*
 * Address book settings whose constructor turns both integrations on and sets the caller ID
 * pattern. ConfigVersion is a required attribute for the config framework and has no DataMember,
 * so data-contract serialization skips it.
 */
using System;
using System.Runtime.Serialization;
using VeltaBex.Util;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.Addressbook {
    [ConfigClass]
    [DataContract]
    public class AddressbookConfig : EventArgs, IConfig {

        [ConfigField(IsAttribute = true, IsRequired = true)]
        public string ConfigVersion { get; set; }

        [DataMember]
        public bool IntegrateWithCallHistory { get; set; }
        [DataMember]
        public bool IntegrateWithDialPlan { get; set; }
        [DataMember]
        public string CallerIdPattern { get; set; }

        public AddressbookConfig() {
            IntegrateWithCallHistory = true;
            IntegrateWithDialPlan = true;
            CallerIdPattern = "$FullName";
        }
    }
}
