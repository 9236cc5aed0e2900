using System.Runtime.Serialization;

namespace GarmeNia
{
    /// <summary>
    /// Who tries to log in and from where.
    /// </summary>
    [DataContract]
    public class LoginCredentials
    {
        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string IpAddress { get; set; }

        [DataMember]
        public string Password { get; set; }
    }

    [DataContract]
    public class LoginResult
    {
        [DataMember]
        public bool Success { get; set; }
    }
}
