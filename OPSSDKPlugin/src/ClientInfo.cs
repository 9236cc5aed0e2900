/*
 * Carries one connected API client's remote address, user name and login time as a data contract,
 * so the SDK GUI service can return it to the clients grid over WCF.
 */
using System;
using System.Runtime.Serialization;

namespace OPSSDKPlugin
{
    [DataContract]
    public class ClientInfo
    {
        [DataMember]
        public string RemoteAddress { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public DateTime LoginDate { get; set; }

        public ClientInfo(string remoteAddress, string user, DateTime loginDate)
        {
            RemoteAddress = remoteAddress;
            User = user;
            LoginDate = loginDate;
        }
    }
}
