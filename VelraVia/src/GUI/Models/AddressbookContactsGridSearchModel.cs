/*
 * Search form fields for the contacts grid. Display attributes set the labels, and the property
 * names match those in AddressbookContactsGridFilterProperties.
 */
using System.ComponentModel.DataAnnotations;

namespace VelraVia.GUI.Models
{
    class AddressbookContactsGridSearchModel
    {
        [Display(Name = "Name/Company")]
        public string NameCompanyCombo { get; set; }

        [Display(Name = "E-mail")]
        public string Email { get; set; }

        [Display(Name = "Telephone")]
        public string TelephoneNumber { get; set; }

        [Display(Name = "Address")]
        public string Address { get; set; }
    }
}
