using System;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;

namespace EltaTor.Config
{
    /// <summary>
    /// A pending password recovery of a web GUI user, kept by IPasswordRecoveryConfigStore.
    /// </summary>
    [ConfigClass]
    [DataContract]
    public class PasswordRecoveryConfig : EventArgs
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
}
