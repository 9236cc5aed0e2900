using GarmeNia.Settings;

namespace VeltaBex.Config.User
{
    /// <summary>
    /// Store of the user-details settings.
    /// </summary>
    public interface IUserDetailsConfigStore : IConfigStore<UserDetailsConfig>
    {
    }
}
