using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using VeltaBex.Config.User;

namespace ZenvoNo.GUI.User
{
    [ServiceContract]
    public interface IUserDetailsGUIService : IGUIService<UserDetailsConfig>
    {
    }
}
