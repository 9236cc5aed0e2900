/*
 * Stores user configurations and adds finding the next free ID from an optional prefix and start
 * number. It also creates a user for an extension, adds and removes devices by username, and looks
 * users up by device or email.
 */
using System.ServiceModel;
using VeltaBex.GUI.User;
using GarmeNia;
using GarmeNia.Settings;

namespace VeltaBex
{
    public interface IUserConfigStore : IBaseCollectionConfigStore<UserConfig>
    {
        string NextAvailableId(string prefix = null, int id = 0);
        UserConfig CreateUser(string extensionId, string userName = null);
        bool AddDevice(string username, string device);
        bool RemoveDevice(string username, string device);
        UserConfig GetUserByDeviceId(string deviceID);
        UserConfig GetUserByEmail(string emailAddress);
    }
}
