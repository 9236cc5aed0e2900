using System.Collections.Generic;
using VeltaBex.Config.RingGroup;
using ZenvoNo.RingGroup;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;

namespace ZenvoNo.Users
{
    class UserRingGroup
    {
        /* This class represents the ring group extension that belongs to a user */
        public string PhoneNumber;
        public string Username;
        private RingingGroupExtension _ringGroup;
        private IExtensionContainer _extensionContainer;

        /**
         * The UserRingGroup Class constructor creates the ring group extension of the user
         * and adds it to the extension container.
         * @param username The Username of the User
         * @param phoneNumber The phone number of the user - that is used to dial this user in the system
         * @param devices The numbers of the devices the user can use
         */
        public UserRingGroup(string username, string phoneNumber, List<string> devices)
        {
            Username = username;
            PhoneNumber = phoneNumber;
            // Every device listed for the user rings at once for 60 seconds, and the group's ID is
            // the user's phone number, so dialing that number reaches it.
            RingingGroupConfig config = new RingingGroupConfig{ID = phoneNumber,Members=devices,RingingStrategy = RingingStrategyType.RingAll, RingTime = 60};
            this._ringGroup = new RingingGroupExtension(config);
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            // The return value of TryAddExtension is ignored, so an ID already in use leaves this
            // object holding an extension that was never added.
            _extensionContainer.TryAddExtension(_ringGroup);
        }

        /**
         * It is removing the ring group extension from the extension container
         */
        public void Close()
        {
            // Close does not clear the fields, so calling it again only repeats the removal
            // attempt.
            _extensionContainer.TryRemoveExtension(_ringGroup);
        }
    }
}
