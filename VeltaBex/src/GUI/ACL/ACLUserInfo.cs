using System.Runtime.Serialization;

namespace VeltaBex.GUI.ACL
{
    /// <summary>
    /// A user (ID and name) together with the access profile assigned to it.
    /// </summary>
    [DataContract]
    public class ACLUserInfo
    {
        public ACLUserInfo(string profileId, string profileName, string aclId, string aclProfileName)
        {
            ProfileID = profileId;
            ProfileName = profileName;
            AclID = aclId;
            AclProfileName = aclProfileName;
        }

        [DataMember]
        public string ProfileID { get; private set; }

        [DataMember]
        public string ProfileName { get; private set; }

        [DataMember]
        public string AclID { get; private set; }

        [DataMember]
        public string AclProfileName { get; private set; }
    }
}
