using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Encapsulates the propertie that influence filtering the contacts
    /// </summary>
    class AddressbookContactsGridFilterProperties : GridFilterProperties
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressbookContactsGridFilterProperties"/> class.
        /// </summary>
        public AddressbookContactsGridFilterProperties()
        {
            // Filtering defaults to Like matching rather than exact matching.
            SearchMode = SearchMode.Like;
        }

        #endregion

        #region Properties

        /// <summary>
        /// General is the free-text search field and feeds AddressbookFilter.General directly.
        /// </summary>
        public string General { get; set; }

        public string NameCompanyCombo { get; set; }

        public string Email { get; set; }

        public string TelephoneNumber { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// Provider is not copied by FromFilterProperties.
        /// </summary>
        public string Provider { get; set; }

        #endregion
    }
}
