using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.User
{
    /// <summary>
    /// The users of the PBX.
    /// </summary>
    [RemoteClass]
    public class UserInfos : EventArgs
    {
        private UserInfos() { }

        public UserInfos(IEnumerable<UserInfo> users)
        {
            Users = users.ToList();
        }

        public List<UserInfo> Users { get; set; }
    }
}
