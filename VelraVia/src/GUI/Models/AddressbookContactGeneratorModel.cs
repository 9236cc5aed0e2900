using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.Config.Addressbook;
using EltaTor.ConfigGenerator.Attributes;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Form model for creating or editing a single contact.
    /// </summary>
    internal class AddressbookContactGeneratorModel : IConfigModel
    {
        #region Constructors

        public AddressbookContactGeneratorModel()
        {
            // Starts with an empty entry so the form has an object to bind to when adding a new
            // contact.
            AddressbookEntry = new AddressbookEntry();
        }

        #endregion

        #region Properties

        
        /// <summary>
        /// These attributes come before the XML doc comment, so that doc text is not attached to
        /// the property.
        /// </summary>
        [Group("Contact details", "Please specify the contact details of this person.")]
        [DataType("AddressbookEntry")]
        [Page("General")]
        /// <summary>
        /// Gets or sets the information about the owner of the user profile.
        /// </summary>
        /// <value>The information about the owner of the user profile.</value>
        public AddressbookEntry AddressbookEntry { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
        
        #endregion
    }
}
