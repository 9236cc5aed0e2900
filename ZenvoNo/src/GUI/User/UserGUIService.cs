/*
 * Serves the user administration page over WCF. It lists, sorts, filters and pages user configs,
 * creates users, attaches and detaches device ids, and reports whether a username or phone number
 * is taken. User data comes from the config store and the Get, Add and Remove helpers of the
 * EntityConfigGUIService base. Extension lists come from the extension provider manager and phone
 * number reservations from the reservation container, both resolved once in the constructor.
 * Device edits follow a get, change, remove, re-add cycle, and the remaining methods return fixed
 * titles, texts, image paths and a logger name per user.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.User;
using VeltaBex;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using GarmeNia.WCF;
using EltaTor;
using EltaTor.Templates.Grid;
using System;
using VeltaBex.GUI.Abstract;
using EltaTor.Templates.Notifications;

namespace ZenvoNo.GUI.User
{
    [WCFService(typeof(UserGUIService), typeof(IUserGUIService))]
    public class UserGUIService : EntityConfigGUIService<UserConfig, IUserConfigStore>, IUserGUIService
    {
        /// <summary>
        /// Icon that GetStatusImage returns for a stored user whose Enabled flag is false;
        /// EnabledImage below is used when it is true.
        /// </summary>
        protected const string DisabledImage = "/DllResources/ZenvoNo/GUI/Content/user_icon_disable.png";
        protected const string EnabledImage = "/DllResources/ZenvoNo/GUI/Content/user_icon_ok.png";

        /// <summary>
        /// Source of extension infos for GetExtensionByUser and GetUserExtensions.
        /// </summary>
        private IExtensionProviderManager _extensionProviderManager;
        private IReservationContainer _reservationContainer;

        /// <summary>
        /// Builds a new empty list on every call whatever the id, so no user notifications are ever
        /// reported.
        /// </summary>
        public List<NotificationEntry> GetNotifications(string id)
        {
            return new List<NotificationEntry>();
        }

        /// <summary>
        /// Both services are looked up once here, and every later call uses these same instances.
        /// </summary>
        public UserGUIService()
        {
            _extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            _reservationContainer = ServiceLocator.GetService<IReservationContainer>();
        }

        /// <summary>
        /// The store builds the config from the extension id and name, and the base class Add then
        /// stores it; the result of Add is not returned to the caller.
        /// </summary>
        public void CreateUser(string extensionId, string name)
        {
            var user = ConfigStore.CreateUser(extensionId, name);
            Add(user);
        }

        /// <summary>
        /// Works in three stages: sort, then filter, then page. The returned total is counted after
        /// filtering but before paging, so it covers every matching user and not just the current
        /// page.
        /// </summary>
        public GUIUserInfoResult GetUserInfos(int pageId, int rowPerPage, string orderBy,
            OrderDirection orderDir, SearchCriteria<UserConfig> searchCriteria)
        {
            var user = ConfigStore.GetAll();

            // Every sort key is a string, so an ascending Status sort puts "False" before "True";
            // an unknown or null orderBy falls back to Username.
            Func<UserConfig, string> sortBy = null;
            switch (orderBy)
            {
                case "FullName":
                    sortBy = (item => item.ContactDetails.FullName);
                    break;
                case "PhoneNumber":
                    sortBy = (item => item.PhoneNumber);
                    break;
                case "NumberOfDevices":
                    sortBy = (item => item.Devices.Count.ToString());
                    break;
                case "Status":
                    sortBy = (item => item.Enabled.ToString());
                    break;
                default:
                    sortBy = (item => item.Username);
                    break;
            }

            IEnumerable<UserConfig> filteredUsers;
            // Any direction other than Ascending gives descending order.
            if (orderDir == OrderDirection.Ascending)
            {
                filteredUsers = user.OrderBy(sortBy);
            }
            else
            {
                filteredUsers = user.OrderByDescending(sortBy);
            }

            
            if (searchCriteria.General != null)
            {
                // Keeps users whose username, full name or phone number contains the term,
                // ignoring case under the current culture, and skips null fields. Each filter in
                // this method overwrites searchCriteria.SearchExpression, so after the call the
                // caller's criteria hold only the last expression built.
                searchCriteria.SearchExpression = x => x.Username != null && x.Username.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1 ||
                                                       x.ContactDetails.FullName != null && x.ContactDetails.FullName.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1 ||
                                                       x.PhoneNumber != null && x.PhoneNumber.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1;
                // Where keeps the sorted order, so filtering after sorting gives the same sequence
                // as filtering first.
                filteredUsers = filteredUsers.Where(searchCriteria.SearchExpression.Compile());
            }

            // Each filled template field narrows the result further, so all given fields must
            // match. Unlike the general search, the username and phone number filters do not
            // check the user's own field for null.
            if (searchCriteria.SearchTemplate.Username != null)
            {
                searchCriteria.SearchExpression = x =>
                        x.Username.IndexOf(searchCriteria.SearchTemplate.Username,
                            StringComparison.CurrentCultureIgnoreCase) > -1;
                filteredUsers = filteredUsers.Where(searchCriteria.SearchExpression.Compile());
            }
            if (searchCriteria.SearchTemplate.ContactDetails.FullName != null)
            {
                searchCriteria.SearchExpression = x => x.ContactDetails.FullName != null &&
                        x.ContactDetails.FullName.IndexOf(searchCriteria.SearchTemplate.ContactDetails.FullName,
                            StringComparison.CurrentCultureIgnoreCase) > -1;
                filteredUsers = filteredUsers.Where(searchCriteria.SearchExpression.Compile());
            }
            if (searchCriteria.SearchTemplate.PhoneNumber != null)
            {
                searchCriteria.SearchExpression = x =>
                        x.PhoneNumber.IndexOf(searchCriteria.SearchTemplate.PhoneNumber,
                            StringComparison.CurrentCultureIgnoreCase) > -1;
                filteredUsers = filteredUsers.Where(searchCriteria.SearchExpression.Compile());
            }

            // pageId is zero-based: pageId 2 with rowPerPage 10 skips 20 users and returns users
            // 21 to 30, or fewer on the last page.
            var usersToReturn = filteredUsers.Skip(pageId * rowPerPage).Take(rowPerPage).ToList();
            // Count runs the deferred sort and filters again to get the filtered total.
            return new GUIUserInfoResult(filteredUsers.Count(), usersToReturn);
        }

        /// <summary>
        /// Returns false for an unknown username. Otherwise the entry is removed and re-added so
        /// that the changed device list is stored, and the result of Add is returned.
        /// </summary>
        public bool AddDevice(string username, string deviceId)
        {
            var user = this.Get(username);
            if (user == null) return false;
            user.Devices.Add(deviceId);
            this.Remove(username);
            return this.Add(user);
        }

        /// <summary>
        /// Follows the same cycle as AddDevice, with the device id taken out of the list instead.
        /// </summary>
        public bool RemoveDevice(string username, string deviceId)
        {
            var user = this.Get(username);
            if (user == null) return false;
            user.Devices.Remove(deviceId);
            this.Remove(username);
            return this.Add(user);
        }

        public bool IsReservedUser(string username)
        {
            // Compares usernames with ==, which is ordinal and case-sensitive, so "Admin" and
            // "admin" count as different users.
            var user = (from item in GetAllConfig()
                        where item.Username == username
                        select item).FirstOrDefault();
            return (user != null);
        }

        public bool IsReservedPhoneNumber(string id)
        {
            // The reservation container alone decides the answer; user configs are not consulted.
            return _reservationContainer.Contains(id);
        }

        public ExtensionInfoResult GetExtensionByUser(string username, int pageIndex, int itemsPerPage, string orderBy, string direction, string criterium = null)
        {
            // Keeps only entries of type Extension owned by the username, so the total returned
            // below is this user's full extension count.
            var allUserExtensions = (from item in _extensionProviderManager.GetExtensionInfos()
                                        where item.ExtensionType == ExtensionType.Extension && item.UserID == username
                                        select item).ToList();

            IEnumerable<ExtensionInfo> extensions;
            Func<ExtensionInfo, string> field = null;
            switch (orderBy)
            {
                case "Type":
                    field = (item => item.DisplayType);
                    break;
                case "Status":
                    field = (item => item.Status);
                    break;
                default:
                    field = (item => item.Id);
                    break;
            }
            // Only the exact string "ASC" sorts ascending; "asc", null or any other value sorts
            // descending.
            if (direction == "ASC")
            {
                extensions = allUserExtensions.OrderBy(field);
            }
            else
            {
                extensions = allUserExtensions.OrderByDescending(field);
            }

            // Paging is zero-based, as in GetUserInfos.
            var returnVal = extensions.Skip(pageIndex * itemsPerPage).Take(itemsPerPage).ToList();

            return new ExtensionInfoResult(allUserExtensions.Count, returnVal.ToList());
        }

        public List<ExtensionInfo> GetUserExtensions(List<string> ids)
        {
            // The result follows the provider's order rather than the order of ids, and ids with
            // no matching extension are left out.
            return _extensionProviderManager.GetExtensionInfos().Where(extension => 
                ids.Contains(extension.Id)).ToList();
        }

        public string GetLoggerName(string id)
        {
            // For id "100" this yields "User.100".
            return "User." + id;
        }

        public override string GetDisplayName()
        {
            return "User";
        }

        public string GetMainTitle()
        {
            return "User";
        }

        // Long description of the GUI, what it can configure etc.
        public string GetLongDescription()
        {
            return "This page lets you create new users or modify existing user configurations.";
        }

        public string GetConfigGuideUrl()
        {
            return null;
        }

        public string GetBasicImage()
        {
            return "/DllResources/ZenvoNo/GUI/Content/user_icon.png";
        }

        public string GetStatusImage(string id)
        {
            // A null id or an id with no stored config gets the plain user icon; otherwise the
            // icon shows whether the user is enabled.
            if (id == null)
            {
                return GetBasicImage();
            }
            var config = this.Get(id);
            if (config == null)
            {
                return GetBasicImage();
            }
            if (config.Enabled)
            {
                return EnabledImage;
            }
            return DisabledImage;
        }
    }
}
