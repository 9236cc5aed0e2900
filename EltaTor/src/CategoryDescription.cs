/*
 * Read-only description of a category: its extension type, name, list item and sort order, exposed
 * as a data contract.
 */
using System;
using System.Runtime.Serialization;
using EltaTor.Templates.CategoryList;

namespace EltaTor
{
    [DataContract]
    public class CategoryDescription
    {
        /// <summary>
        /// Private, so code outside the class must supply all four values through the public
        /// constructor.
        /// </summary>
        private CategoryDescription()
        {
            
        }

        public CategoryDescription(
             ExtensionType extensionType, 
             string categoryName,
             CategoryListItem categoryListItem, 
             int categoryOrder)
        {
            CategoryName = categoryName;
            ExtensionType = extensionType;
            CategoryName = categoryName;
            CategoryListItem = categoryListItem;
            CategoryOrder = categoryOrder;
        }

        [DataMember]
        public ExtensionType ExtensionType { get; private set; }

        [DataMember]
        public string CategoryName { get; private set; }

        [DataMember]
        public CategoryListItem CategoryListItem { get; private set; }

        /// <summary>
        /// A plain integer sort key; no range or uniqueness is checked, so negative and duplicate
        /// values are accepted.
        /// </summary>
        [DataMember]
        public Int32 CategoryOrder { get; private set; }
    }
}
