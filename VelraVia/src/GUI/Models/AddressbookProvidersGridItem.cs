using System.ComponentModel.DataAnnotations;
using VeltaBex.Addressbook;
using EltaTor;
using EltaTor.Templates.Grid;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// One row of the provider grid; ConfigureUrl opens the provider's generator form (named by
    /// the provider type's Display.GroupName), empty for types without a form.
    /// </summary>
    class AddressbookProvidersGridItem : IGridControlItem
    {
        public string ID { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public string EntryCount { get; private set; }
        public string ConfigureUrl { get; private set; }

        public AddressbookProvidersGridItem(string id, string name, AddressbookProviderType type, string entryCount)
        {
            ID = id;
            Name = name;
            Type = type.ToString();
            EntryCount = entryCount;
            var display = (DisplayAttribute)System.Attribute.GetCustomAttribute(typeof(AddressbookProviderType).GetField(type.ToString()), typeof(DisplayAttribute));
            ConfigureUrl = display != null ? string.Format("/{0}/Index?id={1}", display.GroupName, id) : string.Empty;
        }
    }
}
