using System.Collections.Generic;
using VeltaBex.GUI.User;

namespace VelneZa.Info.User
{
    public class UserInfo
    {
        public UserInfo(UserConfig config)
        {
            ID = config.ID;
            Username = config.Username;
            FullName = config.ContactDetails != null ? config.ContactDetails.FullName : null;
            Email = config.ContactDetails != null ? config.ContactDetails.BusinessEmail : null;
            Devices = new List<string>(config.Devices);
        }

        public string ID { get; private set; }
        public string Username { get; private set; }
        public string FullName { get; private set; }
        public string Email { get; private set; }
        public List<string> Devices { get; private set; }
    }
}
