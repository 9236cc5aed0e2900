/*
 * The install entry of the quick-select list: a label and the action to run. Type marks it as
 * ExtensionInstallItem so views can branch on it.
 */
namespace EltaTor.Templates.Details.QuickSelect
{
    public class ExtensionInstallItem : IExtensionComboItem
    {
        public string Label { get; private set; }
        public ActionLink InstallAction { get; private set; }

        public ExtensionInstallItem(string label, ActionLink installAction)
        {
            Label = label;
            InstallAction = installAction;
        }

        public ExtensionComboItemType Type
        {
            get { return ExtensionComboItemType.ExtensionInstallItem; }
        }
    }
}
