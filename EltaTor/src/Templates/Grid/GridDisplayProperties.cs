/*
 * Carries how a grid is drawn: row numbers, checkboxes, colour, image, header text, font size and
 * refresh interval.
 */
using EltaTor.Templates.CategoryList;

namespace EltaTor.Templates.Grid
{
    public class GridDisplayProperties
    {
        /// <summary>
        /// Starts green, with the refresh interval in milliseconds. The flags default to false and
        /// the strings to null.
        /// </summary>
        public GridDisplayProperties()
        {
            RefreshInterval = 5 * 1000;// 5 seconds
            GridColor = CategoryColor.Green;
        }

        public bool ShowRowNumbers { get; set; }
        public bool CanCheckItems { get; set; }
        public CategoryColor GridColor { get; set; }
        public string GridImage { get; set; }
        public string GridImageMargin { get; set; }
        public string HeaderText { get; set; }
        public bool SmallFont { get; set; }
        public int RefreshInterval { get; set; }
    }
}
