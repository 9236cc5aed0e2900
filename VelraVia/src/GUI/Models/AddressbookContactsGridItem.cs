/*
 * Wraps one AddressbookEntry as a read-only row of the contacts grid. The constructor copies the
 * id, full name, phone number, e-mail and provider name, then builds an HTML Details link. It adds
 * an Edit link only for some providers.
 */
using VeltaBex.Config.Addressbook;
using EltaTor;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;

namespace VelraVia.GUI.Models
{
    internal class AddressbookContactsGridItem : IGridControlItem
    {
        #region Constructors

        public AddressbookContactsGridItem(AddressbookEntry entry)
        {
            ID = entry.id;
            Name = entry.FullName;
            Telephone = entry.PhoneNumber;
            Email = entry.Email;
            Provider = entry.ProviderName;
            // The Details link does not navigate; its onclick calls
            // contactsGridDetailsHelper.getContactDetails with the entry id.
            Details = string.Format( "<a href=\"#\" onclick=\"javascript:contactsGridDetailsHelper.getContactDetails('{0}')\">Details</a>", entry.id );
            // Edit is set only when ProviderId equals the user or Mongo provider constant; for
            // entries from any other provider Edit stays null.
            if ( entry.ProviderId == AddressbookConstants.UserProviderId
                || entry.ProviderId == AddressbookConstants.MongoProviderId )
            {
                // Points at the Index action of AddressbookContactsGenerator, passing the entry id
                // as the route value id.
                Edit = new ActionLink
                           ("Edit", "Index",
                           "AddressbookContactsGenerator", new {
                                                                   id = entry.id
                                                               });
            }
        }

        #endregion

        #region Properties

        public string ID { get; private set; }

        public string Name { get; private set; }

        public string Provider { get; private set; }

        public string Telephone { get; private set; }

        public string Email { get; private set; }

        public string Details { get; private set; }

        public ActionLink Edit { get; private set; }

        #endregion

    }
}
