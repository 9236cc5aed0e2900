/*
 * Holds fixed strings for an addressbook feature: its name, icon resource path, help link, HTML
 * description, four provider type labels, two built-in provider display names with their GUID
 * identifiers, and a rights notice.
 */
using System;
using System.Linq;

namespace VelraVia
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly, and holds only constants, so it
    /// has no instance state.
    /// </summary>
    class AddressbookConstants
    {
        public const string Addressbook = "Addressbook";
        public const string AddressbookBasicImage = @"/DllResources/ZenvoNo/GUI/Content/user_icon.png";
        public const string AddressbookUrl = "http://www.phone-vendor.example/voip-addressbook-1413.html";
        /// <summary>
        /// Contains HTML markup, so it must be rendered as HTML; its last two sentences repeat
        /// AddressbookProviderTitle word for word, so editing one leaves the other unchanged.
        /// </summary>
        public const string AddressbookInformation =
            "The addressbook of Ozeki Phone Sytem XE lets you create a compiled addressbook consisting of different provider sources. Contacts existing in the addressbook can be used to identify the owners of incoming calls, or to replace the phone numbers to information regarding the owner of the call. The addressbook can be accessed from all external APIs and can be easily paged and searched for your convenience. User rights regarding information queries are controlled by the <b><a href='/PreferencesBar/Index?subMenu=Acl' target='_blank'>User Access Profile</a></b> system. Each newly added provider is automatically added as allowed to every profile, therefore revoking rights must be done manually on the Preferences configuration form."; 

        /// <summary>
        /// Short type labels, separate from the longer display names below.
        /// </summary>
        public const string SqlProvider = "SQL";
        public const string LocalProvider = "Local";
        public const string LdapProvider = "LDAP";
        public const string ApiProvider = "API";

        public const string MongoProvider = "Local Addressbook Provider";
        public const string UserProvider = "User Addressbook Provider";

        /// <summary>
        /// Written as hyphenated uppercase GUID text; const values are copied into the code that
        /// uses them, so changing them means rebuilding that code.
        /// </summary>
        public const string MongoProviderId = "075FC5A7-0368-4145-AC1E-B20883B29453";
        public const string UserProviderId = "8FF4C524-1699-4E0B-A5A7-CDF5A2742FCE";

        public const string AddressbookProviderTitle = "User rights regarding information queries are controlled by the <b><a href='/PreferencesBar/Index?subMenu=Acl' target='_blank'>User Access Profile</a></b> system. Each newly added provider is automatically added as allowed to every profile, therefore revoking rights must be done manually on the Preferences configuration form.";
    }
}
