/*
 * Exposes the stored user accounts as an addressbook provider, exported through MEF as an
 * IAddressbookProvider. Each entry is a user's ContactDetails, which FromUserConfig stamps with
 * the user ID and this provider's Id and Name. All access goes through the IUserConfigStore taken
 * from the service locator at construction. The user named admin is kept out of listings. Read
 * methods log exceptions and return zero or an empty page instead of throwing.
 */
using log4net;
using VelraVia.Config;
using VelraVia.Config.Providers;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace VelraVia.Providers
{
    [Export(typeof(IAddressbookProvider))]
    internal class UserAddressbookProvider : AbstractAddressbookProvider
    {
        private IUserConfigStore userConfigStore;

        public override AddressbookProviderType Type
        {
            get { return AddressbookProviderType.UserAddressbook; }
        }

        public override string Name
        {
            get { return AddressbookConstants.UserProvider; }
        }

        public UserAddressbookProvider() : base(new ProviderConfig(AddressbookConstants.UserProvider, AddressbookProviderType.UserAddressbook, AddressbookConstants.UserProviderId)) {
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
        }

        public override void DeleteEntry(string id)
        {
        }

        public override void AddEntry(AddressbookEntry entry)
        {
            // The entry's id is looked up as a user ID. If no such user exists, the entry is
            // dropped without creating a user.
            UserConfig user = userConfigStore.Get(entry.id);
            if (user == null)
            {
                return;
            }
            user.ContactDetails = entry;
            userConfigStore.Modify(user);
        }

        public override AddressbookEntry GetEntryById(string id)
        {
            UserConfig user = userConfigStore.Get(id);
            if (user != null)
            {
                return FromUserConfig(user);
            }
            return null;
        }

        public override int GetEntryCount()
        {
            // Any exception from the store is logged, and the count then falls back to 0.
            try
            {
                var userConfigs = userConfigStore.GetAll();
                return userConfigs.Count - 1;   //subtract admin user entry
            }catch(Exception ex)
            {
                Logger.ErrorFormat("Error occured while gettint entry count of provider: {0}", ex.Message);
            }
            return 0;
        }

        public override PageResult<AddressbookEntry> GetEntries()
        {
            try
            {
                var userConfigs = userConfigStore.GetAll();
                // Users named exactly admin are excluded. Nothing is paged here, so the total
                // equals the number of entries returned.
                var users = userConfigs.Where(config => config.Username != "admin").Select(config => FromUserConfig(config)).ToList();
                return new PageResult<AddressbookEntry>(users.Count, users);
            }catch(Exception ex)
            {
                Logger.ErrorFormat("Error occured while retrieving entries from provider: {0}", ex.Message);
            }
            return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
        }
        
        public override PageResult<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter)
        {
            try
            {
                var userConfigs = userConfigStore.GetAll();
                var filteredUsers = from user in userConfigs where user.Username != "admin" select user;
                // Sorts by contact first name. A user is kept if its contact details pass the
                // filter, or else if one of its devices matches the filter's telephone number.
                var users = ascending ? filteredUsers.OrderBy(user => user.ContactDetails.FirstName).Where(user => filter.PassedByFilter(user.ContactDetails) || ContainsDevice(user, filter)).Select(user => FromUserConfig(user)) : filteredUsers.OrderByDescending(user => user.ContactDetails.FirstName).Where(user => filter.PassedByFilter(user.ContactDetails) || ContainsDevice(user, filter)).Select(user => FromUserConfig(user));
                // The total is counted after filtering but before paging. The query is deferred,
                // so it is run again to build the page.
                int totalCount = users.Count();
                // pageNumber is zero-based. For example, page 2 with 10 rows per page skips 20
                // entries and returns entries 21 to 30, or fewer on the last page.
                var result = users.Skip(pageNumber * rowsPerPage).Take(rowsPerPage).ToList();
                return new PageResult<AddressbookEntry>(totalCount, result);
            }catch(Exception ex)
            {
                Logger.ErrorFormat("Error occured while retrieving paged entries from provider: {0}", ex.Message);
            }
            return new PageResult<AddressbookEntry>(0, new System.Collections.Generic.List<AddressbookEntry>());
        }

        private AddressbookEntry FromUserConfig(UserConfig config)
        {
            // The returned entry is the user's ContactDetails, with id, ProviderId and
            // ProviderName set from the user and this provider.
            AddressbookEntry entry = config.ContactDetails;
            entry.id = config.ID;
            entry.ProviderId = Id;
            entry.ProviderName = Name;
            return entry;
        }

        private bool ContainsDevice(UserConfig config, AddressbookFilter filter)
        {
            // Matches only when a telephone number is given and the user's device list contains it
            // exactly. A null or empty device list never matches.
            return !string.IsNullOrEmpty(filter.TelephoneNumber) && config.Devices != null && config.Devices.Count > 0 && config.Devices.Contains(filter.TelephoneNumber);
        }
    }
}
