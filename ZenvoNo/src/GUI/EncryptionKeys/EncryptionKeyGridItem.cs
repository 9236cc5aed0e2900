/*
 * Grid row for one encryption key: it shows the key's name and carries an Edit link to the key
 * form's Index action, with the key ID as the route value.
 */
using EltaTor.Templates.Grid;
using VeltaBex.Config.EncryptionKeys;
using EltaTor;

namespace ZenvoNo.GUI.EncryptionKeys
{
    class EncryptionKeyGridItem : IGridControlItem
    {
        public string ID { get; private set; }

        public string Name { get; set; }

        public ActionLink Edit { get; set; }

        public EncryptionKeyGridItem(EncryptionKey key)
        {
            ID = key.ID;

            Name = key.Name;

            Edit = new ActionLink("Edit", "Index", EncryptionKeysFormGeneratorController.ControllerName, new { id = key.ID });
        }
    }
}
