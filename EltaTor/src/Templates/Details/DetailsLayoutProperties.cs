/*
 * Describes the frame of a details page: the item id, the header, the page first loaded into it,
 * the quick-select combo entries, and the ids of its panel and content area. ContentID is always
 * the shared ContentPanelID constant.
 */
using System;
using System.Collections.Generic;
using EltaTor.Templates.Details.QuickSelect;

namespace EltaTor.Templates.Details
{
    public class DetailsLayoutProperties
    {
        public const string ContentPanelID = "DetailsContentDiv";

        public string ItemID { get; private set; }
        public string Header { get; private set; }
        public PostURL StartPage { get; set; }

        public string ContentID { get; private set; }
        public string PanelID { get; private set; }

        public List<IExtensionComboItem> ExtensionComboItems { get; private set; }

        /// <summary>
        /// Leaves ExtensionComboItems null.
        /// </summary>
        public DetailsLayoutProperties(string itemID, string header, PostURL startPage, string panelIDPrefix)
            : this(itemID, header, startPage, panelIDPrefix, null)
        {
        }

        public DetailsLayoutProperties(string itemID, string header, PostURL startPage, string panelIDPrefix, List<IExtensionComboItem> extensionComboItems)
        {
            ItemID = itemID;
            Header = header;
            StartPage = startPage;

            ContentID = ContentPanelID;

            // Spaces are rejected because the prefix becomes part of PanelID.
            if (panelIDPrefix.Contains(" "))
            {
                throw new ArgumentException("Argument panelIDPrefix must not contain spaces.");
            }

            // Prefix "user" and item "42" give "user-panel-42".
            PanelID = string.Format("{0}-panel-{1}", panelIDPrefix, itemID);

            ExtensionComboItems = extensionComboItems;
        }
    }
}
