using VeltaBex.Addressbook;
using EltaTor.Templates.Grid.Data;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Encapsulates the properties that influence filtering the addressbook providers
    /// </summary>
    class AddressbookProvidersGridFilterProperties : EltaTor.Templates.Grid.GridFilterProperties
    {
        /// <summary>
        /// Gets or sets the type of the provider.
        /// </summary>
        /// <value>The type of the provider.</value>
        public string ProviderType { get; set; }
    }
}
