using System.Collections.Generic;

namespace EltaTor.Templates.CategoryList
{
    /// <summary>
    /// One named group of items in a category list page; groups are sorted by Order.
    /// </summary>
    public class CategoryList
    {
        public string CategoryName { get; set; }

        public int Order { get; set; }

        public List<CategoryListItem> Items { get; private set; }

        public CategoryList(string categoryName, int order = 0)
        {
            CategoryName = categoryName;
            Order = order;
            Items = new List<CategoryListItem>();
        }

        public void SortCategoryItemsByOrder()
        {
            Items.Sort((x, y) => x.Order.CompareTo(y.Order));
        }
    }
}
