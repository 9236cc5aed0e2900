using EltaTor.Templates.Grid;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Encapsulates the properties that influence filtering the addressbook groups
    /// </summary>
    class AddressbookGroupGridFilterProperties : GridFilterProperties
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressbookGroupGridFilterProperties"/> class.
        /// </summary>
        public AddressbookGroupGridFilterProperties()
        {
        }

        #endregion
    }
}
