using System.Runtime.Serialization;
using GarmeNia.License;

namespace EltaTor.Internal
{
    /// <summary>
    /// Licence state and keys as the web GUI gets them from ILncManager.
    /// </summary>
    [DataContract]
    public class LicenseInfo
    {
        [DataMember]
        public LicenseState LicenseState { get; set; }

        [DataMember]
        public int RemainingDays { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string ActivationCode { get; set; }

        [DataMember]
        public string SystemID { get; set; }

        [DataMember]
        public Permissions Permissions { get; set; }
    }

    /// <summary>
    /// The limits the licence grants.
    /// </summary>
    [DataContract]
    public class Permissions
    {
        [DataMember]
        public int MaxConcurrentCall { get; set; }

        [DataMember]
        public int MaxExtensionNumber { get; set; }

        [DataMember]
        public int MaxLineNumber { get; set; }

        [DataMember]
        public int ProgramTime { get; set; }
    }
}
