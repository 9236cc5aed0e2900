/*
 * A serialisable set of search terms for address book entries, plus the matching logic that
 * decides whether one entry passes them. A non-empty General term overrides all other terms and is
 * searched across every text field of the entry, including the provider id and name. Otherwise
 * each specific term is compared only with its corresponding entry fields. Matching is a
 * case-insensitive substring search, and one hit on any field is enough, so the specific terms
 * combine with OR rather than AND. A filter with every term empty passes all entries.
 */
using System;
using System.Runtime.Serialization;

namespace VeltaBex.Addressbook
{
    /// <summary>
    /// Each property is an optional term; null or empty means the term is not used.
    /// </summary>
    [DataContract]
    public class AddressbookFilter
    {
        /// <summary>
        /// Free-text term; when set, PassedByFilter ignores every other property.
        /// </summary>
        [DataMember]
        public string General { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// Compared with the business, home and other email fields.
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Extra { get; set; }

        /// <summary>
        /// Compared with all five phone fields: business, home, other, mobile and fax.
        /// </summary>
        [DataMember]
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Compared with the business, home and other address fields.
        /// </summary>
        [DataMember]
        public string Address { get; set; }
    }

    public static class AddressbookFilterExtension
    {
        /// <summary>
        /// Returns true when the entry matches. The filter and the entry must both be non-null,
        /// because their members are read directly. General is checked first, then the all-empty
        /// case, then the specific terms. Example: a filter with LastName "smi" and Company "acme"
        /// passes an entry whose last name is Smith, whatever its company.
        /// </summary>
        public static bool PassedByFilter(this AddressbookFilter filter, VeltaBex.Config.Addressbook.AddressbookEntry entry)
        {
            if (!string.IsNullOrEmpty(filter.General))
            {
                return PassedByGeneral(filter.General, entry);
            }

            // This check must come before the specific search, because InternalPassedByFilter
            // rejects every entry when all terms are empty.
            if (IsEmptyFilter(filter))
            {
                return true;
            }
            
            return InternalPassedByFilter(filter, entry);
        }

        /// <summary>
        /// True only when all eight terms are null or empty.
        /// </summary>
        private static bool IsEmptyFilter(AddressbookFilter filter)
        {
            return (string.IsNullOrEmpty(filter.General) 
                && string.IsNullOrEmpty(filter.FirstName) 
                && string.IsNullOrEmpty(filter.LastName) 
                && string.IsNullOrEmpty(filter.Company) 
                && string.IsNullOrEmpty(filter.Email) 
                && string.IsNullOrEmpty(filter.Extra) 
                && string.IsNullOrEmpty(filter.TelephoneNumber) 
                && string.IsNullOrEmpty(filter.Address));
        }

        /// <summary>
        /// Tries each entry field against its term in turn and returns on the first hit. A pair is
        /// skipped when either the entry value or the term is empty. Both sides are lowered with
        /// ToLower, which uses the current culture, before an ordinal substring search. ProviderId
        /// and ProviderName are not searched here.
        /// </summary>
        private static bool InternalPassedByFilter(AddressbookFilter filter, VeltaBex.Config.Addressbook.AddressbookEntry entry)
        {
            if (!string.IsNullOrEmpty(entry.FirstName) && !string.IsNullOrEmpty(filter.FirstName)
                && entry.FirstName.ToLower().IndexOf(filter.FirstName.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            if (!string.IsNullOrEmpty(entry.LastName) && !string.IsNullOrEmpty(filter.LastName)
                && entry.LastName.ToLower().IndexOf(filter.LastName.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            if (!string.IsNullOrEmpty(entry.Company) && !string.IsNullOrEmpty(filter.Company)
                && entry.Company.ToLower().IndexOf(filter.Company.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            if (!string.IsNullOrEmpty(entry.Extra) && !string.IsNullOrEmpty(filter.Extra)
                && entry.Extra.ToLower().IndexOf(filter.Extra.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            // The single TelephoneNumber term is tried against each phone field in turn.
            if (!string.IsNullOrEmpty(entry.BusinessTel) && !string.IsNullOrEmpty(filter.TelephoneNumber)
                && entry.BusinessTel.ToLower().IndexOf(filter.TelephoneNumber.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.HomeTel) && !string.IsNullOrEmpty(filter.TelephoneNumber)
                && entry.HomeTel.ToLower().IndexOf(filter.TelephoneNumber.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            if (!string.IsNullOrEmpty(entry.OtherTel) && !string.IsNullOrEmpty(filter.TelephoneNumber)
                && entry.OtherTel.ToLower().IndexOf(filter.TelephoneNumber.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.MobileTel) && !string.IsNullOrEmpty(filter.TelephoneNumber)
                && entry.MobileTel.ToLower().IndexOf(filter.TelephoneNumber.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.Fax) && !string.IsNullOrEmpty(filter.TelephoneNumber)
                && entry.Fax.ToLower().IndexOf(filter.TelephoneNumber.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            // The Email term is tried against each of the three email fields.
            if (!string.IsNullOrEmpty(entry.BusinessEmail) && !string.IsNullOrEmpty(filter.Email)
                && entry.BusinessEmail.ToLower().IndexOf(filter.Email.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.HomeEmail) && !string.IsNullOrEmpty(filter.Email)
                && entry.HomeEmail.ToLower().IndexOf(filter.Email.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            if (!string.IsNullOrEmpty(entry.OtherEmail) && !string.IsNullOrEmpty(filter.Email)
                && entry.OtherEmail.ToLower().IndexOf(filter.Email.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            // The Address term is tried against each of the three address fields.
            if (!string.IsNullOrEmpty(entry.BusinessAddress) && !string.IsNullOrEmpty(filter.Address)
                && entry.BusinessAddress.ToLower().IndexOf(filter.Address.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.HomeAddress) && !string.IsNullOrEmpty(filter.Address)
                && entry.HomeAddress.ToLower().IndexOf(filter.Address.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }
            
            if (!string.IsNullOrEmpty(entry.OtherAddress) && !string.IsNullOrEmpty(filter.Address)
                && entry.OtherAddress.ToLower().IndexOf(filter.Address.ToLower(), StringComparison.Ordinal) != -1)
            {
                return true;
            }

            // No set term matched its fields, so the entry is rejected.
            return false;
        }

        /// <summary>
        /// Lowers the term once, then looks for it as a substring of each non-empty entry field and
        /// returns on the first hit. Example: "ann" matches an entry whose FirstName is "Joanna" or
        /// whose Company is "Annex Ltd".
        /// </summary>
        private static bool PassedByGeneral(string general, VeltaBex.Config.Addressbook.AddressbookEntry entry)
        {
            general = general.ToLower();

            if (!string.IsNullOrEmpty(entry.FirstName) && entry.FirstName.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.LastName) && entry.LastName.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.Company) && entry.Company.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.Extra) && entry.Extra.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            // The provider fields are reachable only through the general term.
            if (!string.IsNullOrEmpty(entry.ProviderId) && entry.ProviderId.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.ProviderName) && entry.ProviderName.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.BusinessTel) && entry.BusinessTel.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.HomeTel) && entry.HomeTel.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.OtherTel) && entry.OtherTel.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.MobileTel) && entry.MobileTel.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.Fax) && entry.Fax.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.BusinessEmail) && entry.BusinessEmail.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.HomeEmail) && entry.HomeEmail.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.OtherEmail) && entry.OtherEmail.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.BusinessAddress) && entry.BusinessAddress.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.HomeAddress) && entry.HomeAddress.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(entry.OtherAddress) && entry.OtherAddress.ToLower().IndexOf(general, StringComparison.Ordinal) != -1)
            {
                return true;
            }

            // No searched field contains the term.
            return false;
        }
    }
}
