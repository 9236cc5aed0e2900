/*
 * Defines a grid column by display name, bound property name and width. IsOrdered starts true and
 * width starts at 0.
 */
namespace EltaTor.Templates.Grid
{
    public class BasicGridColumn : IGridColumnDefinition
    {
        private bool _isOrdered = true;

        public string Name { get; set; }
        public string PropertyName { get; set; }
        public int Width { get; set; }

        public bool IsOrdered
        {
            get { return _isOrdered; }
            set { _isOrdered = value; }
        }

        /// <summary>
        /// Uses the name as the property name too, so "Status" binds to property Status.
        /// </summary>
        public BasicGridColumn(string name)
            : this(name, name)
        {
        }

        public BasicGridColumn(string name, string propertyName)
        {
            Name = name;
            PropertyName = propertyName;
        }
    }
}
