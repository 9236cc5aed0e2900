/*
 * Exposes user lookups to scripts run by the JS engine. The constructor registers three delegates
 * under the class name userInfoService. Each one reads user configurations from the store fetched
 * through the service locator and wraps them as UserInfo objects, returning null when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using VelneZa.Info.User;
using VeltaBex;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;

namespace VelneZa.JsEngine.Classes
{
    class UserJsClass : JsClass
    {
        private const string name = "userInfoService";

        private IUserConfigStore userConfigStore;


        public UserJsClass()
            :base(name)
        {
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();

            Functions.Add("getUsers", new System.Func<List<UserInfo>>(GetUsers));
            Functions.Add("getUserById", new System.Func<string, UserInfo>(GetUserById));
            Functions.Add("getUserByDevice", new System.Func<string, UserInfo>(GetUserByDevice));
        }


        /// <summary>
        /// Scans all configurations in store order and returns the first whose Devices contains the
        /// id, so a device listed under two users resolves to the earlier one; null when none
        /// match.
        /// </summary>
        private UserInfo GetUserByDevice(string id)
        {
            var users = userConfigStore.GetAll();

            foreach (var userConfig in users)
            {
                if (userConfig.Devices.Contains(id))
                {
                    return new UserInfo(userConfig);
                }
            }

            return null;
        }

        private List<UserInfo> GetUsers()
        {
            var userConfigs = userConfigStore.GetAll();
           
            return userConfigs.Select(config => new UserInfo(config)).ToList();
        }

        private UserInfo GetUserById(string id)
        {
            var userConfig = userConfigStore.Get(id);

            if (userConfig == null)
                return null;


            return new UserInfo(userConfig);
        }

    }
}
