/*
 * An entry in the details quick-select combo that links to the details action for an id. Type lets
 * views tell it apart from install entries in the same list.
 */
namespace EltaTor.Templates.Details.QuickSelect
{
    public class ExtensionComboItem : IExtensionComboItem
    {
        public string Id { get; private set; }
        public string PublicId { get; private set; }
        public string DisplayType { get; private set; }
        public ActionLink DetailsAction { get; private set; }

        public ExtensionComboItem(string id, string displayType, ActionLink detailsAction, string publicId = null)
        {
            Id = id;
            DisplayType = displayType;
            DetailsAction = detailsAction;
            // A missing public id falls back to the internal id.
            PublicId = publicId ?? id;
        }

        public ExtensionComboItemType Type
        {
            get { return ExtensionComboItemType.ExtensionComboItem; }
        }
    }
}
