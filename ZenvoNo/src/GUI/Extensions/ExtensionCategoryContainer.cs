/*
 * Keeps a registry of installable entries grouped into named categories: one set of categories per
 * extension type, and a separate set for user extensions. Each entry is added on its own, and its
 * category is created the first time it is used. Readers get new lists built from the stored
 * categories, or a sorted list of item types. Each read and each write happens under a lock on the
 * dictionary it touches, so calls from several threads on the same dictionary do not interleave.
 */
namespace ZenvoNo.GUI.Extensions
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    using VeltaBex.GUI.Extension;

    using GarmeNia.ServiceLocator;

    using EltaTor;
    using EltaTor.Templates.CategoryList;

    [Export(typeof(IExtensionCategoryContainer))]
    internal class ExtensionCategoryContainer : IExtensionCategoryContainer
    {
        /// <summary>
        /// The outer key is the extension type and the inner key is the category name. An inner
        /// dictionary is created the first time an item of that type is added.
        /// </summary>
        private Dictionary<ExtensionType, Dictionary<string, CategoryList>> categoryList;

        private Dictionary<string, CategoryList> userExtensionList;

        public ExtensionCategoryContainer()
        {
            this.categoryList = new Dictionary<ExtensionType, Dictionary<string, CategoryList>>();
            this.userExtensionList = new Dictionary<string, CategoryList>();
        }

        public void AddExtensionListItem(ExtensionType extensionType, string category, CategoryListItem categoryListItem, int categoryOrder = 0)
        {
            lock (this.categoryList)
            {
                if (!this.categoryList.ContainsKey(extensionType))
                {
                    this.categoryList.Add(extensionType, new Dictionary<string, CategoryList>());
                }

                // categoryOrder only takes effect when the category is created here. A later call
                // that passes another order for an existing category keeps the first order.
                if (!this.categoryList[extensionType].ContainsKey(category))
                {
                    this.categoryList[extensionType][category] = new CategoryList(category, categoryOrder);
                }

                this.categoryList[extensionType][category].Items.Add(categoryListItem);
            }
        }

        public void AddUserExtensionListItem(string category, CategoryListItem categoryListItem, int categoryOrder = 0)
        {
            lock (this.userExtensionList)
            {
                if (!this.userExtensionList.ContainsKey(category))
                {
                    this.userExtensionList.Add(category, new CategoryList(category, categoryOrder));
                }

                this.userExtensionList[category].Items.Add(categoryListItem);
            }
        }

        public List<CategoryList> GetUserExtensionList()
        {
            lock (this.userExtensionList)
            {
                // Returns a new list, so callers can sort or change it without altering the
                // dictionary. Categories come in dictionary order, not by Order.
                return new List<CategoryList>(this.userExtensionList.Values);
            }
        }

        public List<string> GetExtensionTypes(ExtensionType extensionType = ExtensionType.Extension)
        {
            lock (this.categoryList)
            {
                List<string> extensionTypeList = new List<string>();
                if (this.categoryList.ContainsKey(extensionType))
                {
                    foreach (CategoryList categoryList in this.categoryList[extensionType].Values)
                    {
                        // Merges the types from every category of the given kind. Duplicates are
                        // kept, and a kind with nothing registered yields an empty list.
                        extensionTypeList.AddRange(categoryList.Items.Select(item => item.Type));
                    }
                }
                // Uses the default string comparer, which is culture-aware and not ordinal.
                extensionTypeList.Sort();
                return extensionTypeList;
            }
        }

        public List<CategoryList> GetCategoryLists(ExtensionType extensionType)
        {
            lock (this.categoryList)
            {
                if (this.categoryList.ContainsKey(extensionType))
                {
                    var list = new List<CategoryList>(this.categoryList[extensionType].Values);
                    // Sorts ascending by Order, so orders 2, 0, 1 come back as 0, 1, 2. List.Sort
                    // is not stable, so categories with equal Order may come back in any order.
                    list.Sort(CategoryComparer);
                    return list;
                }

                return new List<CategoryList>();
            }
        }

        public int CategoryComparer(CategoryList categoryListX, CategoryList categoryListY)
        {
            return categoryListX.Order.CompareTo(categoryListY.Order);
        }
    }
}
