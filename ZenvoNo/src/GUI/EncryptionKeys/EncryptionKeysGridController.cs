/*
 * Lists all stored encryption keys in a grid with name and edit columns, row checkboxes and a link
 * to add a new key. Data goes through an IEncryptionKeysService WCF proxy created in the
 * constructor. The grid base calls OnUpdateItems to fill the rows and OnDeleteItems with the IDs
 * to remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaTor;
using EltaTor.Templates.Grid;
using VeltaBex.Config.EncryptionKeys;
using VeltaBex.GUI.EncryptionKeys;

namespace ZenvoNo.GUI.EncryptionKeys
{
    [ControllerExport(ControllerName)]
    class EncryptionKeysGridController : GenericGridController<EncryptionKeysGridFilterProperties>
    {
        public const string ControllerName = "EncryptionKeysGrid";

        private IEncryptionKeysService keysService;

        public EncryptionKeysGridController()
        {
            keysService = CreateWCFService<IEncryptionKeysService>();
        }

        protected override GridDisplayProperties CreateDisplayProperties(EncryptionKeysGridFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = true,
                ShowRowNumbers = true,
                GridColor = EltaTor.Templates.CategoryList.CategoryColor.Blue,
                HeaderText = "Encryption keys",
                GridImage = "/DllResources/ZenvoNo/GUI/Content/security_icon_white.png",
                GridImageMargin = "-4px 10px 0px 0px"
            };
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData
            {
                InstallURL = new ActionLink("Add new key", "Index", EncryptionKeysFormGeneratorController.ControllerName, null),
                AjaxNavigation = true
            };
        }

        /// <summary>
        /// The filter properties are not consulted, so every stored key becomes a row and rowCount
        /// is the full count; three keys give three rows and a count of 3.
        /// </summary>
        protected override List<IGridControlItem> OnUpdateItems(string gridId,EncryptionKeysGridFilterProperties gridProperties, out int rowCount)
        {
            List<EncryptionKey> configs = keysService.GetAllConfig();
            List<IGridControlItem> result = configs.Select(k => (IGridControlItem)new EncryptionKeyGridItem(k)).ToList();
            rowCount = result.Count;
            return result;
        }

        protected override void OnDeleteItems(EncryptionKeysGridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
            // removeRules is not passed on; all IDs go to the service's RemoveMultiple in one
            // call.
            keysService.RemoveMultiple(ids);
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // The column keys Name and Edit match the property names of EncryptionKeyGridItem.
            return new List<IGridColumnDefinition>
            { 
                new TextGridColumn("Name", "Name"),
                new LinkGridColumn("Edit","Edit")  
            };
        }

        protected override EltaTor.Templates.Grid.GridControl CreateControlModel(EncryptionKeysGridFilterProperties filters, string controlID = null)
        {
            var control = base.CreateControlModel(filters, controlID);
            // The same encryptionkeys.js script that the key form includes is added to the grid
            // page as well.
            control.JavascriptSources.Add("/DllResources/ZenvoNo/GUI/Scripts/encryptionkeys.js");
            return control;
        }
    }
}
