using System.Collections.Generic;

namespace EltaTor.Templates.CategoryList
{
    /// <summary>
    /// Model of a category list page: header, colour, optional title text and the groups.
    /// </summary>
    public class CategoryListControl
    {
        public string Header { get; set; }

        public string Title { get; set; }

        public CategoryColor Color { get; set; }

        public bool UseShortDescription { get; set; }

        public List<CategoryList> Categories { get; private set; }

        public CategoryListControl(string header, CategoryColor color)
        {
            Header = header;
            Color = color;
            Categories = new List<CategoryList>();
        }
    }
}
