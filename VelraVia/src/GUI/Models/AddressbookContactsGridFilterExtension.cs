/*
 * Turns the contacts grid's filter properties into an AddressbookFilter for the contact query.
 */
using VeltaBex.Addressbook;

namespace VelraVia.GUI.Models
{
    static class AddressbookContactsGridFilterExtension
    {
        #region Methods

        public static AddressbookFilter FromFilterProperties(this AddressbookContactsGridFilterProperties properties)
        {
            // The one NameCompanyCombo value is copied into FirstName, LastName and Company alike,
            // so one search box feeds all three name fields of the filter.
            return new AddressbookFilter
                   {
                       General = properties.General,
                       FirstName = properties.NameCompanyCombo,
                       LastName = properties.NameCompanyCombo,
                       Company = properties.NameCompanyCombo,
                       TelephoneNumber = properties.TelephoneNumber,
                       Email = properties.Email,
                       Address = properties.Address
                   };
        }

        #endregion
    }
}
