/*
 * Holds the installation details form: company contact fields, a selected country with the list of
 * country names to pick from, and the administrator's name and e-mail. The generator controller
 * fills the country list and the admin fields from separate services rather than from the stored
 * details.
 */
namespace ZenvoNo.GUI.User.Models
{
    using VeltaBex.GUI;
    using VeltaBex.GUI.ConfigGenerator;
    using EltaTor.ConfigGenerator.Attributes;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    public class UserDetailsConfigModel : IConfigModel
    {
        #region Properties

        [Page("General")]
        [Group("Company information", "Please specify the company information. This information is used in notification e-mails, log events, during call setup and in other features.")]
        [Display(Name = "Company name", Description = "Please specify the name of the company who owns this PBX system")]
        public string Company { get; set; }

        [Display(Name = "Company phone number")]
        public string PhoneNum { get; set; }

        /// <summary>
        /// Unlike the other company fields, this one carries no display attributes.
        /// </summary>
        public string CompanyEmail { get; set; }

        /// <summary>
        /// Holds the chosen country, while Countrys supplies the combo box choices shown under the
        /// Country label.
        /// </summary>
        [ScaffoldColumn(true)]
        public string Country { get; set; }

        [Display(Name = "Country",
            Description =
                "Please make sure to specify your country correctly. This information is used to display local phone numbers in the proper format and to use the correct country and network codes.")]
        [DataType("ComboBox")]
        public List<string> Countrys { get; set; }

        [Display(Name = "First name")]
        [Group("Admin user information", "Please set the contact details of the system administrator account. This information is used in notification e-mails sent by the system.")]
        public string AdminFirstName { get; set; }

        [Display(Name = "Last name")]
        public string AdminLastName { get; set; }

        [Display(Name = "E-mail")]
        public string AdminEmail { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        #endregion

        #region Constructors

        public UserDetailsConfigModel()
        {
            // The list starts empty so the controller can add and sort country names without a
            // null check.
            this.Countrys = new List<string>();
        }

        #endregion
    }
}
